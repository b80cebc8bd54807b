using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// Collective agreements: a master agreement with categories made through ConvenioService as the
    /// agreement screen does and given to a company's centre, its categories assigned to workers and
    /// applied to them, and the agreement web catalogue read from its server.
    /// </summary>
    [Collection("Start")]
    public partial class AgreementTests
    {
        private static IConvenioService Convenios => ContainerBootstrapper.Resolve<IConvenioService>();
        private static IRepositoryFactory Repositorio => ContainerBootstrapper.Resolve<IRepositoryFactory>();

        [Fact]
        public void TheCategoriesOfAnAgreementAreAssignedToTwoWorkers()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("A1");

            var trabajadores = AsignarCategorias(datos, false, null);

            Assert.Empty(trabajadores.Lineas);
            var fichas = TrabajadoresDelCentro(datos);
            Assert.Equal(new[] { "Oficial", "Peón" }, fichas.Select(f => f.CategoriaTrabajadorList.Descripcion));
            Assert.All(fichas, f => Assert.Equal(datos.Convenio.Id, f.ConvenioTrabajadorList.Id));
        }

        [Fact]
        public void AssigningWithADuplicatedRecordWarnsOfARecordThatStartsOnOrAfterTheDate()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("A2");

            var resultado = AsignarCategorias(datos, true, new DateTime(2025, 12, 1));

            // Both records start on 1 January 2026: no copy is made, each is reported.
            Assert.Equal(2, resultado.Lineas.Count);
            Assert.All(resultado.Lineas, l => Assert.Contains("fecha de alta", l.Columna04));
            Assert.All(TrabajadoresDelCentro(datos), f => Assert.Null(f.CategoriaTrabajadorList));
        }

        [Fact]
        public void TheCategoriesOfAnAgreementAreAppliedToTheCompanysWorkers()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("A3");
            AsignarCategorias(datos, false, null);
            var empresas = new List<EmpresaLaboralListadoDto> { EmpresaListado(datos) };
            var trabajadores = TrabajadoresDelCentro(datos).Select(t => new TrabajadorListadoDto { Id = t.Id, IdFichaReferida = t.IdFicha, IsSelected = true }).ToList();
            var categorias = datos.Maestro.Categorias.ToList();

            // As the apply screen: the working day of each worker's category reaches the worker.
            Convenios.ActualizarConvenioYCategorias(Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id), categorias, empresas, trabajadores,
                false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);

            var fichas = Repositorio.GetAll<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).ToList();
            Assert.Equal(new decimal?[] { 8, 6 }, fichas.Select(f => f.DatosContrato.HorasTrabajoDia));
            Assert.Equal(new decimal?[] { 40, 30 }, fichas.Select(f => f.DatosContrato.HorasTrabajoSemana));
        }

        [Fact]
        public void TheSickLeaveGuaranteesAppliedToACentreRefreshThoseTheMasterHoldsAndKeepTheOneItLacks()
        {
            // The master with guarantees for sickness without hospital and maternity, given to the
            // centre; the master then drops maternity and pays sickness as a fixed monthly amount.
            StartFixture.SignIn();
            var dto = NuevoConvenio("A12");
            foreach (var situacion in new[] { TipoSituacionIt.EnfermedadSinHospitalizacion, TipoSituacionIt.Maternidad })
                dto.GarantiasIt.Add(new GarantiaItDto { TipoGarantiaSituacion = situacion });
            var datos = EmpresaConConvenioYDosTrabajadores("A12", Convenios.SaveOrUpdate(dto));
            var maestro = Convenios.GetById(datos.Maestro.Id);
            maestro.GarantiasIt.Remove(maestro.GarantiasIt.Single(g => g.TipoGarantiaSituacion == TipoSituacionIt.Maternidad));
            maestro.GarantiasIt.Single(g => g.TipoGarantiaSituacion == TipoSituacionIt.EnfermedadSinHospitalizacion).TipoImporte = TipoImporte.ImporteFijoMensual;
            Convenios.SaveOrUpdate(maestro);

            // As the apply screen with "sick-leave guarantees" ticked for the company.
            Convenios.ActualizarConvenioYCategorias(Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id), new List<CategoriaDto>(), new List<EmpresaLaboralListadoDto> { EmpresaListado(datos) },
                new List<TrabajadorListadoDto>(), false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false);

            using (var context = new RalrolioUnitOfWork())
            {
                var garantias = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id).GarantiasIt;
                Assert.Equal(2, garantias.Count);
                Assert.Equal(TipoImporte.ImporteFijoMensual, garantias.Single(g => g.TipoGarantiaSituacion == TipoSituacionIt.EnfermedadSinHospitalizacion).TipoImporte);
                Assert.Single(garantias, g => g.TipoGarantiaSituacion == TipoSituacionIt.Maternidad);
            }
        }

        [Fact]
        public void TheAgreementWebCatalogueIsReadFromItsServer()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            {
                var convenios = Convenios.GetConveniosWebDownloader();

                // The row of the document C0002000 is always left out.
                Assert.Equal(new[] { "c0812345", "c9900011" }, convenios.Select(c => c.CodigoWebExterno));
                var oficinas = convenios[0];
                Assert.Equal("OFICINAS Y DESPACHOS DE MADRID", oficinas.Descripcion);
                Assert.Equal("2026", oficinas.Anyo);
                Assert.Equal("28001234011981", oficinas.CodigoRegistro);
                Assert.Equal(new DateTime(2027, 12, 31), oficinas.FechaCaducidad);
                Assert.Equal(new DateTime(2026, 2, 15), oficinas.FechaAplicacion);
                Assert.Equal("BOCM", oficinas.Boletin);
                // Spain as territory adds nothing to the name; an unreadable publication leaves
                // its date and bulletin empty and keeps the row.
                Assert.Equal("HOSTELERIA", convenios[1].Descripcion);
                Assert.Null(convenios[1].FechaAplicacion);
            }
        }

        [Fact]
        public void AnAgreementDownloadedFromTheWebHasOneCategoryPerSalaryTableYear()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            {
                var convenioWeb = Convenios.GetConveniosWebDownloader().First();
                var conceptos = Convenios.GetConceptosSalarialConvenioRelacion(convenioWeb);

                var convenio = Convenios.GetConvenioWebDownloader(convenioWeb, conceptos, null);

                Assert.Equal(new[] { 101, 102 }, conceptos.Select(c => c.CodigoWebExterno));
                Assert.Equal("c0812345", convenio.CodigoWebExterno);
                Assert.Equal(1720, convenio.HorasTrabajoAnyo);
                Assert.Equal(new[] { "2025 1 A 1 Oficial", "2025 2 Peón", "2026 1 A 1 Oficial", "2026 2 Peón" },
                    convenio.Categorias.OrderBy(c => c.Anyo).ThenBy(c => c.Codigo).Select(c => c.Anyo + " " + c.Codigo + " " + c.Descripcion));
            }
        }

        [Fact]
        public void AnAgreementDownloadedAgainFromTheWebLeavesOutACategoryWhoseCodeIsNotANumber()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            {
                // The download screen's row of the cleaning agreement, whose file has the categories 1 and 2B;
                // downloaded and saved, then downloaded again onto the saved one.
                var convenioWeb = new ConvenioWebListDto { CodigoWebExterno = "c9900021", Descripcion = "LIMPIEZA", Anyo = "2026" };
                var conceptos = Convenios.GetConceptosSalarialConvenioRelacion(convenioWeb);
                var guardado = Convenios.SaveOrUpdate(Convenios.GetConvenioWebDownloader(convenioWeb, conceptos, null));

                var otraVez = Convenios.GetConvenioWebDownloader(convenioWeb, conceptos, null);

                // Both times the category 2B is left out and the category 1 kept.
                Assert.Equal(guardado.Id, otraVez.Id);
                Assert.Equal(new[] { 1 }, otraVez.Categorias.Select(c => c.Codigo));
            }
        }

        [Fact]
        public void TheComparisonOfAMasterAgreementWithACentreWithoutItOffersEveryMasterCategoryAndSavesThem()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("A4");
            var otroCentro = NuevaEmpresa("A5").MainCentro;
            var centro = new CentroListDto { Id = otroCentro.Id };
            var maestro = Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id);
            var empresa = new EmpresaLaboralListDto();
            var opcion = new OpcionConvenioComparableDto();

            var comparable = Convenios.GetConvenioComparableDto(maestro, empresa, centro, opcion);
            Convenios.SaveConvenioComparableDtoToConvenio(maestro, empresa, centro, opcion, comparable);

            Assert.Equal(new[] { 1, 2 }, comparable.Categorias.Select(c => c.Codigo));
            var convenioCentro = Convenios.GetConveniosByCentroId(otroCentro.Id).Single();
            Assert.Equal(new[] { "Oficial", "Peón" }, convenioCentro.Categorias.OrderBy(c => c.Codigo).Select(c => c.Descripcion));
        }

        [Fact]
        public void TheComparisonOpensTheAssociatedConceptsOfAnAverageLineAsItsCategoryDoes()
        {
            StartFixture.SignIn();
            // A category line paying the average of its associated concepts, compared with a
            // centre without the agreement.
            var dto = NuevoConvenio("A11");
            dto.ConceptosSalariales.Add(SalarioBase());
            dto.Categorias.Add(Categoria(1, "Oficial", 8, 1000m));
            dto.Categorias[0].ConceptosSalariales[0].ClaveCalculo = ClaveCalculoConceptoSalarial.Media;
            int id = Convenios.SaveOrUpdate(dto).Id;
            var maestro = Convenios.GetAll().Single(c => c.Id == id);
            var centro = new CentroListDto { Id = NuevaEmpresa("A11").MainCentro.Id };

            var comparable = Convenios.GetConvenioComparableDto(maestro, new EmpresaLaboralListDto(), centro, new OpcionConvenioComparableDto());

            var linea = Assert.Single(comparable.ConceptosSalariales).ConceptoSalarialCategoriaConvenioMaestro;
            Assert.Equal(ClaveCalculoConceptoSalarial.Media, linea.ClaveCalculo);
            Assert.True(dto.Categorias[0].ConceptosSalariales[0].ConceptosSalarialesAsociadosEnabled);
            Assert.True(linea.ConceptosSalarialesAsociadosEnabled);
        }

        [Fact]
        public void AMasterAgreementIsSavedWithItsConceptAndTheCategoryLinesThatPayIt()
        {
            StartFixture.SignIn();
            // As the agreement screen: a new agreement, its salary-base concept and a category
            // paying it, saved at once.
            var dto = NuevoConvenio("A6");
            dto.ConceptosSalariales.Add(SalarioBase());
            dto.Categorias.Add(Categoria(1, "Oficial", 8, 1000m));

            var maestro = Convenios.GetById(Convenios.SaveOrUpdate(dto).Id);

            var linea = Assert.Single(Assert.Single(maestro.Categorias).ConceptosSalariales);
            Assert.Equal(Assert.Single(maestro.ConceptosSalariales).Id, linea.ConceptoSalarial.Id);
            Assert.Equal(1000m, linea.Importe);
        }

        [Fact]
        public void ARaiseOfTheMasterAgreementReachesTheCompanysCategoriesAndItsWorkers()
        {
            // The agreement given to a centre, its categories assigned to Ana and Luis with their
            // salary concepts (1,720.00 and 60.00; 1,288.00).
            var datos = EmpresaConConvenioYDosTrabajadores("A7", ConvenioDeDosConceptos("A7"));
            AsignarCategorias(datos, false, null, true);
            // The raise: 3 % on every category line (1,720.00 -> 1,771.60, 60.00 -> 61.80,
            // 1,288.00 -> 1,326.64), saved on the master agreement as the agreement screen does.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            foreach (var linea in maestro.Categorias.SelectMany(c => c.ConceptosSalariales))
                linea.Importe = Math.Round(linea.Importe * 1.03m, 2);
            Convenios.SaveOrUpdate(maestro);

            // As the apply screen (AplicarConveniosCategorias): the agreement, its company ticked with
            // its centre, the centre's workers of the month ticked, all categories; "update company
            // categories" and "workers' salary concepts" ticked beside the screen's defaults (keep
            // the category's usual working day, keep the worker's data the category lacks).
            AplicarAlCentroYSusTrabajadores(datos, false);

            using (var context = new RalrolioUnitOfWork())
            {
                // The centre's categories pay the raise on its own concepts.
                var convenioCentro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                Assert.Equal(new[] { "1 2 1771.60", "1 3 61.80", "2 2 1326.64" }, convenioCentro.Categorias.SelectMany(c => c.ConceptosSalariales
                    .Select(l => c.Codigo + " " + l.ConceptoSalarial.Codigo + " " + Importe(l.Importe))).OrderBy(x => x));
                Assert.All(convenioCentro.Categorias.SelectMany(c => c.ConceptosSalariales), l => Assert.Contains(l.ConceptoSalarial, convenioCentro.ConceptosSalariales));
                // Each worker's salary concepts once, at the raised amounts.
                var fichas = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).ToList();
                Assert.Equal(new[] { "2 1771.60, 3 61.80", "2 1326.64" }, fichas.Select(f => string.Join(", ", f.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                    .Select(c => c.ConceptoSalarial.Codigo + " " + Importe(c.ImporteInformado)).OrderBy(x => x))));
            }
        }

        [Fact]
        public void AnAgreementDownloadedFromTheWebIsSavedAsAMasterAgreementOnTheMasterConceptsChosen()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            {
                // As the download screen: each web concept related to a master concept (101 to the
                // salary base, 102 to concept 3), then saved.
                var convenioWeb = Convenios.GetConveniosWebDownloader().First();
                var conceptos = Convenios.GetConceptosSalarialConvenioRelacion(convenioWeb);
                var maestros = Convenios.GetConceptosSalarialesMaestroList();
                conceptos[0].Concepto = maestros.Single(c => c.Codigo == 2);
                conceptos[1].Concepto = maestros.Single(c => c.Codigo == 3);
                foreach (var concepto in conceptos)
                    concepto.IsSelected = true;

                var guardado = Convenios.GetById(Convenios.SaveOrUpdate(Convenios.GetConvenioWebDownloader(convenioWeb, conceptos, null)).Id);

                // The agreement's own copies of the master concepts, beside the general ones every agreement takes.
                var web = guardado.ConceptosSalariales.Where(c => c.CodigoWebExterno != null).OrderBy(c => c.Codigo).ToList();
                Assert.Equal(new[] { 2, 3 }, web.Select(c => c.Codigo));
                Assert.Equal(new int?[] { 101, 102 }, web.Select(c => c.CodigoWebExterno));
                Assert.Equal(4, guardado.Categorias.Count);
                Assert.All(guardado.Categorias, c => Assert.Equal(new[] { 2, 3 }, c.ConceptosSalariales.Select(l => l.ConceptoSalarial.Codigo).OrderBy(x => x)));
                // The master concepts stay as they were.
                Assert.Equal(maestros.Count, Convenios.GetConceptosSalarialesMaestroList().Count);
            }
        }

        [Fact]
        public void AssigningWithTheWorkersDataTheCategoryLacksKeptKeepsItAndTakesWhatTheCategoryGives()
        {
            // The Oficial gives a 15-day trial period and a night hour of 12.50, no vacation days and
            // no strike-day value; Ana, its worker, has 30 vacation days and a strike day of 40.00.
            StartFixture.SignIn();
            var dto = NuevoConvenio("A8");
            dto.Categorias.Add(Categoria(1, "Oficial", 8));
            dto.Categorias.Add(Categoria(2, "Peón", 6));
            dto.Categorias[0].DiasPeriodoPrueba = 15;
            dto.Categorias[0].ValorHoraNocturna = 12.50m;
            var datos = EmpresaConConvenioYDosTrabajadores("A8", Convenios.SaveOrUpdate(dto));
            var r = Repositorio;
            var ana = r.GetAll<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).First();
            ana.DatosContrato.DiasVacacionesAnuales = 30;
            ana.DatosConceptosSalariales.ValorDiaHuelga = 40m;
            r.SaveOrUpdate(ana);

            // Assigned with "keep the worker's data the category lacks" ticked.
            AsignarCategorias(datos, false, null, false, true);

            using (var context = new RalrolioUnitOfWork())
            {
                // Ana keeps her 30 days and 40.00, and takes the Oficial's 15 days and 12.50.
                var ficha = context.Set<Ficha>().Find(ana.Id);
                Assert.Equal(30, ficha.DatosContrato.DiasVacacionesAnuales);
                Assert.Equal(15, ficha.DatosContrato.DiasPeriodoPrueba);
                Assert.Equal(40m, ficha.DatosConceptosSalariales.ValorDiaHuelga);
                Assert.Equal(12.50m, ficha.DatosConceptosSalariales.ValorHoraNocturna);
            }
        }

        private class DatosConvenio
        {
            public EmpresaLaboral Empresa;
            public Centro Centro;
            public ConvenioMaestroDto Maestro;
            public ConvenioEmpresaDto Convenio;
        }

        /// <summary>
        /// As the assignment screen: the centre's agreement, each worker with the category proposed
        /// for it (the first worker the first category, the second the second), then saved; with
        /// "update not-informed data" ticked the workers take the category's salary concepts.
        /// </summary>
        private static Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto AsignarCategorias(DatosConvenio datos, bool duplicarFicha, DateTime? fecha, bool actualizarDatosNoInformados = false,
            bool mantenerDatosNoInformadosCategoria = false)
        {
            var convenio = Convenios.GetConveniosByCentroId(datos.Centro.Id).Single(c => c.Id == datos.Convenio.Id);
            var trabajadores = ContainerBootstrapper.Resolve<ITrabajadorService>().GetTrabajadoresAsignacionConveniosCategoria(datos.Empresa.Id, datos.Centro.Id).OrderBy(t => t.CodigoTrabajador).ToList();
            var categorias = convenio.Categorias.OrderBy(c => c.Codigo).ToList();
            for (int i = 0; i < trabajadores.Count; i++)
            {
                trabajadores[i].ConvenioAAsignar = convenio;
                trabajadores[i].CategoriaAAsignar = categorias[i];
            }
            return Convenios.AsignacionConvenioYCategorias(EmpresaListDto(datos), new CentroListDto { Id = datos.Centro.Id }, convenio, null,
                duplicarFicha, fecha, trabajadores, false, mantenerDatosNoInformadosCategoria, actualizarDatosNoInformados);
        }

        private static IList<TrabajadorListDto> TrabajadoresDelCentro(DatosConvenio datos)
        {
            return ContainerBootstrapper.Resolve<ITrabajadorService>().GetTrabajadoresAsignacionConveniosCategoria(datos.Empresa.Id, datos.Centro.Id).OrderBy(t => t.CodigoTrabajador).ToList();
        }

        private static EmpresaLaboralListDto EmpresaListDto(DatosConvenio datos)
        {
            return new EmpresaLaboralListDto { Id = datos.Empresa.Id };
        }

        private static EmpresaLaboralListadoDto EmpresaListado(DatosConvenio datos)
        {
            return new EmpresaLaboralListadoDto
            {
                Id = datos.Empresa.Id,
                CodigoEmpresa = datos.Empresa.Empresa.Codigo,
                Centros = new ObservableCollection<CentroListadoDto> { new CentroListadoDto { Id = datos.Centro.Id, IsSelected = true } }
            };
        }

        /// <summary>
        /// A company (made with the domain factories and saved as the development-data seeder does
        /// when it seeds a sample one), a master agreement with two categories saved through
        /// ConvenioService as the agreement screen does and given to the company's centre, and two
        /// workers whose records are at that centre under that agreement, with no category.
        /// </summary>
        private static DatosConvenio EmpresaConConvenioYDosTrabajadores(string codigo, ConvenioMaestroDto maestro = null)
        {
            StartFixture.SignIn();
            var empresa = NuevaEmpresa(codigo);
            maestro = maestro ?? ConvenioConDosCategorias(codigo);

            DarAlCentro(empresa, maestro);
            var r = Repositorio;
            empresa = r.GetById<EmpresaLaboral>(empresa.Id);
            var convenioEmpresa = r.GetAll<ConvenioEmpresa>().Single(c => c.Centro.Id == empresa.MainCentro.Id);

            var clave = r.GetAll<ClavePercepcionIrpf>().FirstOrDefault(x => x.Codigo == "A");
            foreach (var nombre in new[] { "Ana", "Luis" })
            {
                var trabajador = TrabajadorFactory.CreateTrabajador(empresa.Id);
                trabajador.Empresa = empresa;
                trabajador.CodigoTrabajador = nombre == "Ana" ? "001" : "002";
                trabajador.Nombre = nombre;
                trabajador.Apellido = "Prueba";
                var ficha = TrabajadorFactory.CreateFicha(1, clave);
                ficha.DatosIdentificacion.CentroTrabajo = empresa.MainCentro;
                ficha.DatosIdentificacion.ConvenioColectivo = convenioEmpresa;
                ficha.DatosContrato.FechaAlta = new DateTime(2026, 1, 1);
                trabajador.Fichas.Add(ficha);
                r.SaveOrUpdate(trabajador);
            }

            return new DatosConvenio
            {
                Empresa = empresa,
                Centro = empresa.MainCentro,
                Maestro = Convenios.GetById(maestro.Id),
                Convenio = Convenios.GetConvenioEmpresa(convenioEmpresa.Id)
            };
        }

        /// <summary>As the agreement list's assignment to companies: the master given to the company's main centre.</summary>
        private static void DarAlCentro(EmpresaLaboral empresa, ConvenioMaestroDto maestro)
        {
            Convenios.AsignarConvenioAEmpresas(Convenios.GetAll().Single(c => c.Id == maestro.Id), new List<EmpresaLaboralListadoDto> { new EmpresaLaboralListadoDto
            {
                Id = empresa.Id, CodigoEmpresa = empresa.Empresa.Codigo,
                Centros = new ObservableCollection<CentroListadoDto> { new CentroListadoDto { Id = empresa.MainCentro.Id } }
            } });
        }

        private static ConvenioMaestroDto ConvenioConDosCategorias(string codigo)
        {
            var dto = NuevoConvenio(codigo);
            dto.Categorias.Add(Categoria(1, "Oficial", 8));
            dto.Categorias.Add(Categoria(2, "Peón", 6));
            return Convenios.SaveOrUpdate(dto);
        }

        /// <summary>
        /// An agreement of two concepts, saved: the Oficial paid a 1,720.00 salary base and a 60.00
        /// plus (concept 3), the Peón a 1,288.00 salary base.
        /// </summary>
        private static ConvenioMaestroDto ConvenioDeDosConceptos(string codigo)
        {
            StartFixture.SignIn();
            var dto = NuevoConvenio(codigo);
            var plus = new ConceptoSalarialConvenioDto { Codigo = 3, Descripcion = "Plus convenio", DescripcionReducida = "Plus convenio" };
            dto.ConceptosSalariales.Add(SalarioBase());
            dto.ConceptosSalariales.Add(plus);
            dto.Categorias.Add(Categoria(1, "Oficial", 8, 1720m));
            dto.Categorias.Add(Categoria(2, "Peón", 6, 1288m));
            dto.Categorias[0].ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = plus, Importe = 60m });
            return Convenios.SaveOrUpdate(dto);
        }

        /// <summary>A new master agreement with its Social Security agreement, as the agreement screen fills it.</summary>
        private static ConvenioMaestroDto NuevoConvenio(string codigo)
        {
            var dto = Convenios.NewDto();
            dto.Codigo = Convenios.GetCodigoConvenioFactible();
            dto.Anyo = "2026";
            dto.Descripcion = "Oficinas " + codigo;
            // The Social Security agreement is chosen from their table (shipped empty: one is stored).
            Repositorio.SaveOrUpdate(ConvenioFactory.CreateConvenioSS(dto.Descripcion, "9900" + codigo));
            dto.ConvenioSeguridadSocial = Convenios.GetConveniosSeguridadSocial().Single(c => c.Codigo == "9900" + codigo);
            return dto;
        }

        /// <summary>The agreement's salary base, taken from the master concept 2.</summary>
        private static ConceptoSalarialConvenioDto SalarioBase()
        {
            return new ConceptoSalarialConvenioDto { Codigo = 2, Descripcion = "Salario base", DescripcionReducida = "Salario base" };
        }

        /// <summary>
        /// A category; with an amount, a line paying it the agreement's salary base. Each category
        /// is of its own tariff group (the company's categories are matched to the master's by
        /// contract and tariff group).
        /// </summary>
        private static CategoriaDto Categoria(int codigo, string descripcion, decimal horas, decimal? salarioBase = null)
        {
            var categoria = new CategoriaDto
            {
                Codigo = codigo, Descripcion = descripcion, DescripcionAbreviada = descripcion, Anyo = 2026,
                FechaInicio = new DateTime(2026, 1, 1), FechaFin = new DateTime(2026, 12, 31),
                HorasTrabajo = horas, DiasTrabajo = 5, GrupoTarifa = 7 + codigo
            };
            if (salarioBase.HasValue)
                categoria.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = SalarioBase(), Importe = salarioBase.Value });
            return categoria;
        }

        private static EmpresaLaboral NuevaEmpresa(string codigo)
        {
            var r = Repositorio;
            var empresa = EmpresaLaboralFactory.CreateEmpresa(new List<CondicionCalculoEmpresa>(),
                r.GetAll<Regimen>().FirstOrDefault(x => (int)x.Value == 0),
                r.GetAll<PeriodoPresentacionIrpf>().FirstOrDefault(x => (int)x.Value == 0),
                r.GetAll<FormatoPresentacionIrpf>().FirstOrDefault(x => (int)x.Value == 1),
                r.GetAll<AgenciaTributariaPresentacionIrpf>().FirstOrDefault(x => (int)x.Value == 0),
                r.GetAll<Pais>().FirstOrDefault(x => x.Codigo == 724),
                r.GetAll<ConceptosPagasGarantias>().FirstOrDefault(x => x.Codigo == 2));
            empresa.Empresa.Codigo = codigo;
            empresa.Empresa.NombreEmpresa = "Empresa " + codigo;
            empresa.Empresa.RazonSocial = "Empresa " + codigo;
            empresa.MainCentro.Convenios.Clear();
            r.SaveOrUpdate(empresa);
            return empresa;
        }
    }
}
