using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// A centre's copy of an agreement over time: its categories assigned to the workers with the
    /// assignment screen's starting options, brought to the master's new years
    /// (ActualizacionConvenioEmpresa), raised (AplicarConveniosCategorias), and the master deleted
    /// from its list; each screen followed through its service calls, in their order.
    /// </summary>
    public partial class AgreementTests
    {
        [Fact]
        public void AssigningCategoriesWithTheScreensStartingOptionsRefreshesTheWorkersSalaryLines()
        {
            // Ana (Oficial) 1,720.00 salary base and 60.00 plus, Luis (Peón) 1,288.00 salary base.
            var datos = EmpresaConConvenioYDosTrabajadores("K51", ConvenioDeDosConceptos("K51"));
            AsignarCategorias(datos, false, null, true);
            Assert.Equal(new[] { "2 1720.00, 3 60.00", "2 1288.00" }, LineasDeLosTrabajadores(datos));

            // Assigned again, the categories swapped, with the three options unticked: each worker's
            // salary base refreshed from the new category (Ana the Peón's 1,288.00, Luis the
            // Oficial's 1,720.00); Ana's plus, which the Peón lacks, goes; Luis, who had no plus,
            // gets none.
            AsignarConLasOpcionesIniciales(datos, 2, 1);

            Assert.Equal(new[] { "2 1288.00", "2 1720.00" }, LineasDeLosTrabajadores(datos));
        }

        [Fact]
        public void ACentreBroughtToTheMastersNewYearTakesThatYearAndItsLaterRaiseReachesTheWorkers()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("K52", ConvenioDeDosConceptos("K52"));
            AsignarCategorias(datos, false, null, true);
            // The master moves to 2027 with a 3 % raise (1,720.00 -> 1,771.60, 60.00 -> 61.80,
            // 1,288.00 -> 1,326.64) and the centre is brought to it.
            NuevoAnyo(datos, 2027, 1.03m);
            TraerAlCentro(datos);

            var convenioCentro = Convenios.GetConveniosByCentroId(datos.Centro.Id).Single();
            Assert.Equal("2027", convenioCentro.Anyo);
            Assert.Equal(new DateTime(2027, 1, 1), convenioCentro.FechaAplicacion);
            Assert.Equal(new DateTime(2027, 12, 31), convenioCentro.FechaCaducidad);
            // The workers take the 2027 categories with the assignment screen's starting options.
            AsignarConLasOpcionesIniciales(datos, 1, 2);
            Assert.Equal(new[] { "2 1771.60, 3 61.80", "2 1326.64" }, LineasDeLosTrabajadores(datos));

            // The 2027 master raised 2 % and applied: 1,771.60 x 1.02 = 1,807.032 -> 1,807.03,
            // 61.80 x 1.02 = 63.036 -> 63.04, 1,326.64 x 1.02 = 1,353.1728 -> 1,353.17.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            foreach (var linea in maestro.Categorias.Where(c => c.Anyo == 2027).SelectMany(c => c.ConceptosSalariales))
                linea.Importe = Math.Round(linea.Importe * 1.02m, 2);
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, false);

            Assert.Equal(new[] { "2 1807.03, 3 63.04", "2 1353.17" }, LineasDeLosTrabajadores(datos));
            using (var context = new RalrolioUnitOfWork())
            {
                // The centre's 2027 categories raised, its 2026 ones as they were.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                Assert.Equal(new[] { "2026 1 2 1720.00", "2026 1 3 60.00", "2026 2 2 1288.00", "2027 1 2 1807.03", "2027 1 3 63.04", "2027 2 2 1353.17" },
                    centro.Categorias.SelectMany(c => c.ConceptosSalariales.Select(l => c.Anyo + " " + c.Codigo + " " + l.ConceptoSalarial.Codigo + " " + Importe(l.Importe))).OrderBy(x => x));
            }
        }

        [Fact]
        public void AComparisonWithACentreThatHoldsTheMastersYearOffersNothingAndSavesNothing()
        {
            // The centre holds the master's 2026 copy, both categories.
            var datos = EmpresaConConvenioYDosTrabajadores("K53");

            var comparable = TraerAlCentro(datos);

            Assert.Empty(comparable.Categorias);
            using (var context = new RalrolioUnitOfWork())
            {
                var convenio = Assert.Single(context.Set<ConvenioEmpresa>().Where(c => c.Centro.Id == datos.Centro.Id).ToList());
                Assert.Equal(2, convenio.Categorias.Count);
            }
        }

        [Fact]
        public void AConceptAddedToTheMasterReachesTheCentreAsItsOwnAndTheMasterIsThenDeletedLeavingItsCodeToTheCentre()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("K54", ConvenioDeDosConceptos("K54"));
            AsignarCategorias(datos, false, null, true);
            // EditConvenio: concept 6 added to the master, the Oficial paid 45.00 of it; then applied
            // with "update not-informed data" ticked for the workers.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            var transporte = new ConceptoSalarialConvenioDto { Codigo = 6, Descripcion = "Plus transporte", DescripcionReducida = "Plus transporte" };
            maestro.ConceptosSalariales.Add(transporte);
            maestro.Categorias.Single(c => c.Codigo == 1).ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = transporte, Importe = 45m });
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, true);

            Assert.Equal(new[] { "2 1720.00, 3 60.00, 6 45.00", "2 1288.00" }, LineasDeLosTrabajadores(datos));
            using (var context = new RalrolioUnitOfWork())
            {
                // The Oficial's new line and Ana's pay the centre's own concept 6, copied there.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                var concepto = Assert.Single(centro.ConceptosSalariales, c => c.Codigo == 6);
                Assert.Same(concepto, centro.Categorias.Single(c => c.Codigo == 1).ConceptosSalariales.Single(l => l.ConceptoSalarial.Codigo == 6).ConceptoSalarial);
                var ana = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).First();
                Assert.Equal(concepto.Id, ana.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(l => l.ConceptoSalarial.Codigo == 6).ConceptoSalarial.Id);
            }

            // ListConvenios.Delete: a line left on the master's own concept 6 (as the raise stored it
            // before) makes the delete fail, and nothing of the master is removed.
            var r = Repositorio;
            var ficha = r.GetAll<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).First();
            var linea = TrabajadorFactory.CreateConceptoSalarialTrabajador();
            linea.ConceptoSalarialMaestro = r.GetById<ConvenioMaestro>(datos.Maestro.Id).ConceptosSalariales.Single(c => c.Codigo == 6);
            ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(linea);
            r.SaveOrUpdate(ficha);
            Assert.ThrowsAny<Exception>(() => Convenios.Delete(datos.Maestro.Id));
            using (var context = new RalrolioUnitOfWork())
            {
                var guardado = context.Set<ConvenioMaestro>().Find(datos.Maestro.Id);
                Assert.Equal(3, guardado.ConceptosSalariales.Count(c => c.Codigo == 2 || c.Codigo == 3 || c.Codigo == 6));
                Assert.Equal(2, guardado.Categorias.Count);
            }

            // That line gone, the delete (the user agreeing to the warning of the centre using it)
            // removes the master; the centre's copy stays whole.
            r.Delete<ConceptoSalarialTrabajador>(linea.Id);
            Assert.NotEmpty(Convenios.CheckIfConvenioIsUsing(datos.Maestro.Codigo));
            Convenios.Delete(datos.Maestro.Id);

            Assert.DoesNotContain(Convenios.GetAll(), c => c.Id == datos.Maestro.Id);
            Assert.Equal(4, Convenios.GetConvenioEmpresa(datos.Convenio.Id).Categorias.SelectMany(c => c.ConceptosSalariales).Count());
            // ListConvenios' New then offers a code that no agreement holds, not the centre copy's.
            var codigo = Convenios.GetCodigoConvenioFactible();
            Assert.NotEqual(datos.Convenio.Codigo, codigo);
            Assert.DoesNotContain(r.GetAll<Convenio>(), c => c.Codigo == codigo);
        }

        [Fact]
        public void TwoNewYearsBroughtAtOnceKeepEachYearsHoursAndOvertimeValue()
        {
            // The master moves to 2027 (7.5 hours, overtime 15.00 an hour) and to 2028 (7 hours,
            // 16.00) before the centre is brought to it.
            var datos = EmpresaConConvenioYDosTrabajadores("K55", ConvenioDeDosConceptos("K55"));
            NuevoAnyo(datos, 2027, 1.03m, 7.5m, 15m);
            NuevoAnyo(datos, 2028, 1.02m, 7m, 16m);

            var comparable = TraerAlCentro(datos);

            Assert.Equal(new[] { "2027 1", "2027 2", "2028 1", "2028 2" }, comparable.Categorias.Select(c => c.Anyo + " " + c.Codigo));
            using (var context = new RalrolioUnitOfWork())
            {
                // 2028 lines: 1,771.60 x 1.02 = 1,807.032 -> 1,807.03; 61.80 -> 63.04; 1,326.64 -> 1,353.17.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                Assert.Equal("2028", centro.Anyo);
                Assert.Equal(new[] { "2026 1 8.00 -", "2026 2 6.00 -", "2027 1 7.50 15.00", "2027 2 7.50 15.00", "2028 1 7.00 16.00", "2028 2 7.00 16.00" },
                    centro.Categorias.OrderBy(c => c.Anyo).ThenBy(c => c.Codigo).Select(c => c.Anyo + " " + c.Codigo + " " + Importe(c.HorasTrabajo)
                        + " " + (c.ValorHoraExtraNormalTipo1.HasValue ? Importe(c.ValorHoraExtraNormalTipo1) : "-")));
                Assert.Equal(new[] { "1 2 1807.03", "1 3 63.04", "2 2 1353.17" }, centro.Categorias.Where(c => c.Anyo == 2028)
                    .SelectMany(c => c.ConceptosSalariales.Select(l => c.Codigo + " " + l.ConceptoSalarial.Codigo + " " + Importe(l.Importe))).OrderBy(x => x));
            }
        }

        [Fact]
        public void AnAgreementWithExtraPaysBroughtToACentreTwiceKeepsTheCentresPaysInUse()
        {
            var datos = ConvenioConPagaDeVeranoEnAnaYLuis("K56");

            // Brought to 2027 (3 %: pays 1,771.60 and 1,326.64), then to 2028 (2 %: 1,807.03 and 1,353.17).
            NuevoAnyo(datos, 2027, 1.03m);
            TraerAlCentro(datos);
            NuevoAnyo(datos, 2028, 1.02m);
            TraerAlCentro(datos);

            using (var context = new RalrolioUnitOfWork())
            {
                // One summer pay on the centre, which every category's pay line and every worker's pay
                // names.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                var paga = Assert.Single(centro.PagasExtra);
                Assert.Equal(new[] { "2026 1 1720.00", "2026 2 1288.00", "2027 1 1771.60", "2027 2 1326.64", "2028 1 1807.03", "2028 2 1353.17" },
                    centro.Categorias.OrderBy(c => c.Anyo).ThenBy(c => c.Codigo).Select(c => c.Anyo + " " + c.Codigo + " " + Importe(Assert.Single(c.PagasExtra).Importe)));
                Assert.All(centro.Categorias, c => Assert.Same(paga, c.PagasExtra.Single().PagaExtra));
                var fichas = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).ToList();
                Assert.All(fichas, f => Assert.Same(paga, Assert.Single(f.PagasExtra).PagaExtraCentro));
            }
        }

        [Fact]
        public void ARaiseOnTheScreensDefaultsKeepsTheWorkersExtraPays()
        {
            var datos = ConvenioConPagaDeVeranoEnAnaYLuis("K57");
            // The master's lines and pays raised 3 % (1,720.00 -> 1,771.60, 1,288.00 -> 1,326.64) and
            // applied with "keep not-informed data" unticked, the workers' pays not updated.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            foreach (var categoria in maestro.Categorias)
            {
                categoria.ConceptosSalariales[0].Importe = Math.Round(categoria.ConceptosSalariales[0].Importe * 1.03m, 2);
                categoria.PagasExtra[0].Importe = categoria.ConceptosSalariales[0].Importe;
            }
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, false);

            using (var context = new RalrolioUnitOfWork())
            {
                // The centre's pay lines raised on its own summer pay; Ana and Luis keep theirs.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                var paga = Assert.Single(centro.PagasExtra);
                Assert.Equal(new[] { "1 1771.60", "2 1326.64" }, centro.Categorias.OrderBy(c => c.Codigo).Select(c => c.Codigo + " " + Importe(Assert.Single(c.PagasExtra).Importe)));
                Assert.All(centro.Categorias, c => Assert.Same(paga, c.PagasExtra.Single().PagaExtra));
                var fichas = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).ToList();
                Assert.Equal(new[] { "F 1720.00", "F 1288.00" }, fichas.Select(f => Assert.Single(f.PagasExtra, p => p.PagaExtraCentro == paga)).Select(p => p.ClaveCalculo + " " + Importe(p.ImporteFijo)));
            }
        }

        [Fact]
        public void ACategoryAddedToTheMasterReachesTheCentreOnItsOwnConceptAndPayAndTheMasterIsThenDeleted()
        {
            var datos = ConvenioConPagaDeVeranoEnAnaYLuis("K58");
            // EditConvenio: an Auxiliar added to the master, paid a 1,500.00 salary base and summer
            // pay; raised with "update company categories" ticked; Ana given it with the assignment
            // screen's starting options.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            var auxiliar = Categoria(3, "Auxiliar", 7);
            auxiliar.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = maestro.ConceptosSalariales.Single(c => c.Codigo == 2), Importe = 1500m });
            auxiliar.PagasExtra.Add(new PagaExtraCategoriaDto { PagaExtra = maestro.PagasExtra.Single(), ClaveCalculo = ClaveCalculo.F, Importe = 1500m });
            maestro.Categorias.Add(auxiliar);
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, false);
            AsignarConLasOpcionesIniciales(datos, 3, 2);

            Assert.Equal(new[] { "2 1500.00", "2 1288.00" }, LineasDeLosTrabajadores(datos));
            using (var context = new RalrolioUnitOfWork())
            {
                // The centre's Auxiliar and Ana's line and pay name the centre's concept 2 and summer pay.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                var concepto = Assert.Single(centro.ConceptosSalariales, c => c.Codigo == 2);
                var paga = Assert.Single(centro.PagasExtra);
                var categoria = centro.Categorias.Single(c => c.Codigo == 3);
                Assert.Same(concepto, Assert.Single(categoria.ConceptosSalariales).ConceptoSalarial);
                Assert.Same(paga, Assert.Single(categoria.PagasExtra).PagaExtra);
                var ana = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).First();
                Assert.Equal(concepto.Id, Assert.Single(ana.DatosConceptosSalariales.ConceptosSalarialesTrabajador).ConceptoSalarial.Id);
                var pagaAna = Assert.Single(ana.PagasExtra);
                Assert.Same(paga, pagaAna.PagaExtraCentro);
                Assert.Equal("F 1500.00", pagaAna.ClaveCalculo + " " + Importe(pagaAna.ImporteFijo));
            }

            // ListConvenios.Delete: nothing of the centre names the master's rows.
            Convenios.Delete(datos.Maestro.Id);
            Assert.DoesNotContain(Convenios.GetAll(), c => c.Id == datos.Maestro.Id);
        }

        [Fact]
        public void APayTheCentreLacksGetsNoCategoryPayLineSoTheWorkersAreStillAssigned()
        {
            var datos = ConvenioConPagaDeVeranoEnAnaYLuis("K59");
            // EditConvenio: a profit pay added to the master, F 600.00 for each category; raised with
            // "update company pays" unticked (the centre lacks the pay), then ticked; Ana and Luis
            // then given the categories swapped with the assignment screen's starting options.
            var maestro = Convenios.GetById(datos.Maestro.Id);
            var beneficios = new PagaExtraDto { Codigo = "3", Nombre = "Paga de beneficios" };
            maestro.PagasExtra.Add(beneficios);
            foreach (var categoria in maestro.Categorias)
                categoria.PagasExtra.Add(new PagaExtraCategoriaDto { PagaExtra = beneficios, ClaveCalculo = ClaveCalculo.F, Importe = 600m });
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, false);
            AplicarAlCentroYSusTrabajadores(datos, false, true);
            AsignarConLasOpcionesIniciales(datos, 2, 1);

            using (var context = new RalrolioUnitOfWork())
            {
                // Each centre category pays the centre's two pays, one line each; Ana (now Peón) and
                // Luis (now Oficial) read back the summer pay of their category and 600.00 of profits.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                Assert.Equal(2, centro.PagasExtra.Count);
                Assert.All(centro.Categorias, c => Assert.Equal(centro.PagasExtra.OrderBy(p => p.Id), c.PagasExtra.Select(p => p.PagaExtra).OrderBy(p => p.Id)));
                var fichas = context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).ToList();
                Assert.Equal(new[] { "1 F 1288.00, 3 F 600.00", "1 F 1720.00, 3 F 600.00" }, fichas.Select(f => string.Join(", ",
                    f.PagasExtra.Select(p => p.PagaExtraCentro.Codigo + " " + p.ClaveCalculo + " " + Importe(p.ImporteFijo)).OrderBy(x => x))));
            }
        }

        [Fact]
        public void ARaiseKeepsTheSeniorityLinesOnTheCentresSalaryBaseSoAWorkersSeniorityIsPaid()
        {
            var datos = ConvenioConTrieniosEnElCentroDeNuria("K60", "B71000012");
            // EditConvenio: a Peón added to the master with the same seniority line; raised with
            // "update company categories" ticked; Nuria then given the Oficial and its salary lines
            // ("update not-informed data" ticked).
            var maestro = Convenios.GetById(datos.Maestro.Id);
            maestro.Categorias.Add(ConTrienios(Categoria(2, "Peón", 6), maestro));
            Convenios.SaveOrUpdate(maestro);
            AplicarAlCentroYSusTrabajadores(datos, false);
            AsignarCategorias(datos, false, null, true);

            using (var context = new RalrolioUnitOfWork())
            {
                // The raised Oficial's line and the new Peón's include the centre's own salary base.
                var centro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                var salarioBase = centro.ConceptosSalariales.Single(c => c.Codigo == 2);
                Assert.Equal(2, centro.Categorias.Count);
                Assert.All(centro.Categorias, c => Assert.Same(salarioBase, Assert.Single(Assert.Single(c.DatosAntiguedad.Lineas).ConceptosIncluidos)));
            }
            // March 2026, one trienio due (1-1-2022 to 1-1-2025): 4 % of the 1,720.00 salary base,
            // 68.80, paid on concept 3.
            var marzo = WorkerPayrollTests.Calcular(TrabajadoresDelCentro(datos).Single().Id, new DateTime(2026, 3, 1));
            Assert.Equal(new[] { "2 1720.00", "3 68.80" }, marzo.ConceptosSalariales.Where(c => c.Codigo == "2" || c.Codigo == "3").Select(c => c.Codigo + " " + Importe(c.Devengo)).OrderBy(x => x));
        }

        [Fact]
        public void AssigningWithADuplicatedRecordKeepsTheWorkersKeyAndContractSoItsFirstMonthIsPaid()
        {
            var datos = ConvenioConTrieniosEnElCentroDeNuria("K80", "B80000011");
            int nuria = TrabajadoresDelCentro(datos).Single().Id;
            int claves = Repositorio.GetAll<ClavePercepcionIrpf>().Count();

            // The Oficial given with "Duplicar ficha" from 1 March and "update not-informed data" ticked: record 1
            // ends on 28 February, record 2 starts on 1 March.
            Assert.Empty(AsignarCategorias(datos, true, new DateTime(2026, 3, 1), true).Lineas);

            // The copy keeps Nuria's key A (no second A in the table, so a new worker is made) and her contract data:
            // March pays the Oficial's 1,720.00 and one trienio from her seniority of 1 January 2022, 4 % = 68.80.
            Assert.Equal(claves, Repositorio.GetAll<ClavePercepcionIrpf>().Count());
            Assert.NotNull(ContainerBootstrapper.Resolve<ITrabajadorService>().NewTrabajadorDto(StartFixture.ChooseCompany(datos.Empresa.Empresa.Id)));
            var marzo = WorkerPayrollTests.Calcular(nuria, new DateTime(2026, 3, 1));
            Assert.Equal(new[] { "2 1720.00", "3 68.80" }, marzo.ConceptosSalariales.Where(c => c.Codigo == "2" || c.Codigo == "3").Select(c => c.Codigo + " " + Importe(c.Devengo)).OrderBy(x => x));
        }

        [Fact]
        public void ACentreCategoryTheMastersNewYearLacksIsComparedOnTheCentresOwnDataWhenASectionsOptionChanges()
        {
            // The master moves to 2027 (3 %) with its Oficial only; the centre's Peón, 1,288.00 of
            // salary base and of summer pay, is its own.
            var datos = ConvenioConPagaDeVeranoEnAnaYLuis("K61");
            NuevoAnyo(datos, 2027, 1.03m, codigos: new[] { 1 });
            var empresa = new EmpresaLaboralListDto { Id = datos.Empresa.Id };
            var centro = new CentroListDto { Id = datos.Centro.Id };
            var convenio = Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id);

            // ActualizacionConvenioEmpresa: the centre's own categories kept, the comparison shown;
            // then the salary lines', pays' and seniority's options ticked, each section merged again.
            var opcion = new OpcionConvenioComparableDto { MantenerDatosConvenioCentroNoInformadosConvenioMaestro = true };
            var comparable = Convenios.GetConvenioComparableDto(convenio, empresa, centro, opcion);
            Assert.Equal(new[] { "2027 1", "2027 2" }, comparable.Categorias.Select(c => c.Anyo + " " + c.Codigo));
            opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria = true;
            comparable = Convenios.FillConceptosSalarialesCategoriaComparableOpcionChanged(convenio, empresa, centro, opcion, comparable);
            opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria = true;
            comparable = Convenios.FillPagasExtrasCategoriaComparableOpcionChanged(convenio, empresa, centro, opcion, comparable);
            opcion.MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria = true;
            comparable = Convenios.FillLineasAntiguedadCategoriaComparableOpcionChanged(convenio, empresa, centro, opcion, comparable);

            // The Peón's 2027 rows: no master column, the centre's amounts proposed.
            var linea = Assert.Single(comparable.ConceptosSalariales, c => c.Codigo == 2);
            Assert.Equal("2027 - 1288.00 1288.00", linea.Anyo + " " + (linea.ConceptoSalarialCategoriaConvenioMaestro == null ? "-" : "M") + " "
                + Importe(linea.ConceptoSalarialCategoriaConvenioCentro.Importe) + " " + Importe(linea.ConceptoSalarialCategoriaConvenioNuevo.Importe));
            var paga = Assert.Single(comparable.PagasExtra, p => p.Codigo == 2);
            Assert.Equal("2027 - 1288.00 1288.00", paga.Anyo + " " + (paga.PagaExtraConvenioMaestro == null ? "-" : "M") + " "
                + Importe(paga.PagaExtraConvenioCentro.Importe) + " " + Importe(paga.PagaExtraConvenioNuevo.Importe));
        }

        /// <summary>
        /// An agreement of salary base and seniority (concepts 2 and 3), its Oficial paid a 1,720.00
        /// salary base with a line of trienios, given to the centre of a new company whose payslips
        /// can be calculated, beside the centre's own agreement; its one worker, Nuria, hired in 2026,
        /// counts her seniority from 1 January 2022.
        /// </summary>
        private static DatosConvenio ConvenioConTrieniosEnElCentroDeNuria(string codigo, string nif)
        {
            AutorizadoSistemaRedDto autorizado;
            var nuria = SiltraScreensTests.TrabajadorDeEmpresaNueva(codigo, nif, "281234567840", 1720m, out autorizado);
            var dto = NuevoConvenio(codigo);
            var salarioBase = ConceptoDelMaestro(2);
            dto.ConceptosSalariales.Add(salarioBase);
            dto.ConceptosSalariales.Add(ConceptoDelMaestro(3));
            dto.Categorias.Add(Categoria(1, "Oficial", 8));
            dto.Categorias[0].ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = salarioBase, Importe = 1720m });
            var maestro = Convenios.GetById(Convenios.SaveOrUpdate(dto).Id);
            ConTrienios(maestro.Categorias.Single(), maestro);
            maestro = Convenios.SaveOrUpdate(maestro);
            var r = Repositorio;
            var ficha = r.GetById<Trabajador>(nuria.Id).UltimaFicha();
            ficha.DatosContrato.FechaAntiguedad = new DateTime(2022, 1, 1);
            r.SaveOrUpdate(ficha);
            var empresa = r.GetById<EmpresaLaboral>(nuria.Empresa.Id);
            DarAlCentro(empresa, maestro);
            return new DatosConvenio { Empresa = empresa, Centro = empresa.MainCentro, Maestro = Convenios.GetById(maestro.Id),
                Convenio = Convenios.GetConveniosByCentroId(empresa.MainCentro.Id).Single(c => c.Codigo == maestro.Codigo) };
        }

        /// <summary>
        /// An agreement's concept with the data of the master concept of its code (the months it is
        /// paid in), as an agreement downloaded from the web and the agreement screen's "Nuevo
        /// concepto" take them.
        /// </summary>
        private static ConceptoSalarialConvenioDto ConceptoDelMaestro(int codigo)
        {
            return new ConceptoSalarialConvenioDto().CopyPropertyValuesFromDto(Convenios.GetConceptosSalarialesMaestros().Single(c => c.Codigo == codigo), cloning: true);
        }

        /// <summary>
        /// EditCategoria: the category's seniority applied by itself from the month it falls due, a
        /// line of trienios at 4 % (key P) of the agreement's salary base.
        /// </summary>
        private static CategoriaDto ConTrienios(CategoriaDto categoria, ConvenioMaestroDto maestro)
        {
            categoria.DatosAntiguedad = categoria.DatosAntiguedad ?? new DatosAntiguedadDto();
            categoria.DatosAntiguedad.AplicarDeFormaAutomatica = true;
            categoria.DatosAntiguedad.PeriodoCambioAntiguedad = PeriodoCambioAntiguedad.MesVencimiento;
            var trienios = new LineaAntiguedadCategoriaDto { NumeroPeriodos = 10, TipoPeriodoAntiguedad = TipoPeriodoAntiguedad.Trienios, ClaveCalculo = ClaveCalculoConceptoSalarial.P, Importe = 4m };
            trienios.ConceptosIncluidos.Add(maestro.ConceptosSalariales.Single(c => c.Codigo == 2));
            categoria.DatosAntiguedad.Lineas.Add(trienios);
            return categoria;
        }

        /// <summary>
        /// An agreement with a summer pay (the Oficial 1,720.00 salary base and pay, the Peón
        /// 1,288.00) given to a centre, Ana the Oficial and Luis the Peón with their lines and pays.
        /// </summary>
        private static DatosConvenio ConvenioConPagaDeVeranoEnAnaYLuis(string codigo)
        {
            StartFixture.SignIn();
            var dto = NuevoConvenio(codigo);
            dto.ConceptosSalariales.Add(SalarioBase());
            var verano = new PagaExtraDto { Codigo = "1", Nombre = "Paga de verano" };
            dto.PagasExtra.Add(verano);
            dto.Categorias.Add(Categoria(1, "Oficial", 8, 1720m));
            dto.Categorias.Add(Categoria(2, "Peón", 6, 1288m));
            foreach (var categoria in dto.Categorias)
                categoria.PagasExtra.Add(new PagaExtraCategoriaDto { PagaExtra = verano, ClaveCalculo = ClaveCalculo.F, Importe = categoria.ConceptosSalariales[0].Importe });
            var datos = EmpresaConConvenioYDosTrabajadores(codigo, Convenios.SaveOrUpdate(dto));
            AsignarCategorias(datos, false, null, true);
            return datos;
        }

        /// <summary>
        /// EditConvenio: the master agreement moves to a new year (its dates that year's), each
        /// category of its newest year (or those of the codes given) copied to it with its salary
        /// and pay lines raised by the factor (to the cent), and the working hours and first normal
        /// overtime value given.
        /// </summary>
        private static void NuevoAnyo(DatosConvenio datos, int anyo, decimal factor, decimal? horas = null, decimal? horaExtra = null, int[] codigos = null)
        {
            var maestro = Convenios.GetById(datos.Maestro.Id);
            maestro.Anyo = anyo.ToString();
            maestro.FechaAplicacion = new DateTime(anyo, 1, 1);
            maestro.FechaCaducidad = new DateTime(anyo, 12, 31);
            var ultimo = maestro.Categorias.Max(c => c.Anyo);
            foreach (var anterior in maestro.Categorias.Where(c => c.Anyo == ultimo && (codigos == null || codigos.Contains(c.Codigo))).ToList())
            {
                var categoria = Categoria(anterior.Codigo, anterior.Descripcion, horas ?? anterior.HorasTrabajo.Value);
                categoria.Anyo = anyo;
                categoria.FechaInicio = new DateTime(anyo, 1, 1);
                categoria.FechaFin = new DateTime(anyo, 12, 31);
                categoria.ValorHoraExtraNormalTipo1 = horaExtra;
                foreach (var linea in anterior.ConceptosSalariales)
                    categoria.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = linea.ConceptoSalarial, ClaveCalculo = linea.ClaveCalculo, Importe = Math.Round(linea.Importe * factor, 2) });
                foreach (var paga in anterior.PagasExtra)
                    categoria.PagasExtra.Add(new PagaExtraCategoriaDto { PagaExtra = paga.PagaExtra, ClaveCalculo = paga.ClaveCalculo, Importe = Math.Round(paga.Importe.Value * factor, 2) });
                maestro.Categorias.Add(categoria);
            }
            Convenios.SaveOrUpdate(maestro);
        }

        /// <summary>
        /// ActualizacionConvenioEmpresa with its starting options: the centre and the master chosen,
        /// the comparison shown, then saved.
        /// </summary>
        private static ConvenioComparableDto TraerAlCentro(DatosConvenio datos)
        {
            var empresa = new EmpresaLaboralListDto { Id = datos.Empresa.Id };
            var centro = new CentroListDto { Id = datos.Centro.Id };
            var convenio = Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id);
            var opcion = new OpcionConvenioComparableDto();
            var comparable = Convenios.GetConvenioComparableDto(convenio, empresa, centro, opcion);
            Convenios.SaveConvenioComparableDtoToConvenio(convenio, empresa, centro, opcion, comparable);
            return comparable;
        }

        /// <summary>
        /// AsignacionConvenioCategoria with its starting options (no copy of the record, the three
        /// options unticked): the centre's agreement, each worker (by code) given the category of
        /// that code of the agreement's newest year.
        /// </summary>
        private static void AsignarConLasOpcionesIniciales(DatosConvenio datos, params int[] codigos)
        {
            var convenio = Convenios.GetConveniosByCentroId(datos.Centro.Id).Single();
            var trabajadores = TrabajadoresDelCentro(datos);
            var anyo = convenio.Categorias.Max(c => c.Anyo);
            for (int i = 0; i < trabajadores.Count; i++)
            {
                trabajadores[i].ConvenioAAsignar = convenio;
                trabajadores[i].CategoriaAAsignar = convenio.Categorias.Single(c => c.Anyo == anyo && c.Codigo == codigos[i]);
            }
            Convenios.AsignacionConvenioYCategorias(EmpresaListDto(datos), new CentroListDto { Id = datos.Centro.Id }, convenio, null,
                false, null, trabajadores, false, false, false);
        }

        /// <summary>
        /// AplicarConveniosCategorias: the master, its company ticked with its centre, the centre's
        /// workers of the month ticked, all categories; "update company categories" and "workers'
        /// salary concepts" ticked beside the screen's defaults, "update not-informed data" and
        /// "update company pays" as given.
        /// </summary>
        private static void AplicarAlCentroYSusTrabajadores(DatosConvenio datos, bool actualizarDatosNoInformadosTrabajador, bool actualizarPagasEmpresa = false)
        {
            var convenio = Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id);
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            var empresas = listados.GetEmpresasCentros(convenio).Where(e => e.CodigoEmpresa == datos.Empresa.Empresa.Codigo).ToList();
            foreach (var centro in empresas.SelectMany(e => e.Centros))
                centro.IsSelected = true;
            var trabajadores = listados.GetTrabajadores(empresas.SelectMany(e => e.Centros).ToList(), new DateTime(2026, 3, 1), convenio);
            foreach (var trabajador in trabajadores)
                trabajador.IsSelected = true;
            Convenios.ActualizarConvenioYCategorias(convenio, ContainerBootstrapper.Resolve<ICategoriaService>().GetCategoriasByConvenioId(convenio.Id).ToList(), empresas, trabajadores,
                false, false, actualizarPagasEmpresa, false, true, false, false, true, false, true, actualizarDatosNoInformadosTrabajador, true, false, false, false, false);
        }

        /// <summary>Each worker's salary lines (concept code and amount), read back in a new context.</summary>
        private static IList<string> LineasDeLosTrabajadores(DatosConvenio datos)
        {
            using (var context = new RalrolioUnitOfWork())
            {
                return context.Set<Ficha>().Where(f => f.DatosIdentificacion.CentroTrabajo.Id == datos.Centro.Id).OrderBy(f => f.Id).ToList()
                    .Select(f => string.Join(", ", f.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                        .Select(c => c.ConceptoSalarial.Codigo + " " + Importe(c.ImporteInformado)).OrderBy(x => x))).ToList();
            }
        }
    }
}
