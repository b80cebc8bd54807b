using System;
using System.Globalization;
using System.Linq;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The agreement screens (ListConveniosViewModel, EditConvenioViewModel, SuscripcionConvenios,
    /// ActualizacionConvenioEmpresa, DescargarConvenioClienteWeb) followed through their service
    /// calls, in their order.
    /// </summary>
    public partial class AgreementTests
    {
        [Fact]
        public void AnAgreementMadeOnItsScreenWithItsCategoriesAndSalaryIsAssignedToTheWorkers()
        {
            StartFixture.SignIn();
            // ListConvenios.New: the first free code and the Social Security agreement chosen.
            var dto = NuevoConvenio("A9");
            // The fields the screen asks for.
            dto.FechaPublicacion = new DateTime(2026, 1, 15);
            dto.FechaAplicacion = new DateTime(2026, 1, 1);
            dto.HorasTrabajoAnyo = 1760;
            dto.DiasTrabajoAnyo = 220;
            // EditConvenio.NuevoConcepto: the master salary base becomes the agreement's concept.
            var concepto = ConceptoDelMaestro(2);
            dto.ConceptosSalariales.Add(concepto);
            // NuevaCategoria twice, each row filled, and NuevoImporte: each pays the salary base.
            foreach (var fila in new[] { Tuple.Create(1, "Oficial", 1200m), Tuple.Create(2, "Peón", 950m) })
            {
                var categoria = new CategoriaDto { Codigo = fila.Item1, Anyo = 2026, FechaInicio = new DateTime(2026, 1, 1), FechaFin = new DateTime(2026, 12, 31),
                    Descripcion = fila.Item2, DescripcionAbreviada = fila.Item2, HorasTrabajo = 8, DiasTrabajo = 5, GrupoTarifa = 7 + fila.Item1 };
                categoria.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = concepto, Importe = fila.Item3 });
                dto.Categorias.Add(categoria);
            }
            // Save: the base edit screen saves only a valid DTO.
            Assert.True(dto.IsValid, dto.Error);
            var guardado = Convenios.SaveOrUpdate(dto);
            Assert.Contains(Convenios.GetAll(), c => c.Id == guardado.Id && c.Descripcion == "Oficinas A9");
            Assert.Equal(string.Empty, Convenios.CheckIfConvenioIsUsing(guardado.Codigo));

            // Given to a company's centre and its categories assigned to the two workers.
            var datos = EmpresaConConvenioYDosTrabajadores("A9", guardado);
            AsignarCategorias(datos, false, null);

            Assert.Equal(new[] { "Oficial", "Peón" }, TrabajadoresDelCentro(datos).Select(f => f.CategoriaTrabajadorList.Descripcion));
            Assert.All(TrabajadoresDelCentro(datos), f => Assert.Equal(datos.Convenio.Id, f.ConvenioTrabajadorList.Id));
            // The centre's copy of the agreement pays each category its salary base.
            Assert.Equal(new[] { 1200m, 950m }, Convenios.GetConvenioEmpresa(datos.Convenio.Id).Categorias.OrderBy(c => c.Codigo).Select(c => Assert.Single(c.ConceptosSalariales).Importe));
            // A delete of the agreement now asks first: a centre uses it.
            Assert.NotEmpty(Convenios.CheckIfConvenioIsUsing(guardado.Codigo));
        }

        [Fact]
        public void TheConceptsAddedOnTheAgreementScreenFromTheMastersArePaidOnTheWorkersPayslip()
        {
            // Nuria, of a new company whose payslips can be calculated (her own salary line of 1,200.00
            // gives way to the category's lines).
            AutorizadoSistemaRedDto autorizado;
            var nuria = SiltraScreensTests.TrabajadorDeEmpresaNueva("K78", "B78000015", "281234567840", 1200m, out autorizado);
            // EditConvenio (a WPF screen, not built here) through its steps: "Nuevo concepto" for the
            // masters 2 (salary base) and 6 (plus convenio), a new category paid 1,566.90 and 85.00 of
            // them ("Nuevo importe"), saved.
            var dto = NuevoConvenio("K78");
            var categoria = Categoria(1, "Oficial", 8);
            foreach (var linea in new[] { Tuple.Create(2, 1566.90m), Tuple.Create(6, 85m) })
            {
                var concepto = ConceptoDelMaestro(linea.Item1);
                dto.ConceptosSalariales.Add(concepto);
                categoria.ConceptosSalariales.Add(new ConceptoSalarialCategoriaDto { ConceptoSalarial = concepto, Importe = linea.Item2 });
            }
            dto.Categorias.Add(categoria);
            var maestro = Convenios.SaveOrUpdate(dto);
            // Given to Nuria's centre, and its category to her with its salary lines.
            var empresa = Repositorio.GetById<EmpresaLaboral>(nuria.Empresa.Id);
            DarAlCentro(empresa, maestro);
            AsignarCategorias(new DatosConvenio { Empresa = empresa, Centro = empresa.MainCentro,
                Convenio = Convenios.GetConveniosByCentroId(empresa.MainCentro.Id).Single(c => c.Codigo == maestro.Codigo) }, false, null, true);

            // April 2026 pays both, 1,651.90 (it paid neither: the concepts had no month ticked, so only
            // the contributions on the minimum bases were deducted).
            var abril = WorkerPayrollTests.Calcular(nuria.Id, new DateTime(2026, 4, 1));
            Assert.Equal(new[] { "2 1566.90", "6 85.00" }, abril.ConceptosSalariales.Where(c => c.Codigo == "2" || c.Codigo == "6").Select(c => c.Codigo + " " + Importe(c.Devengo)).OrderBy(x => x));
        }

        [Fact]
        public void AnAgreementOfTheServerIsSubscribedToAndThenDropped()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            // SuscripcionConvenios: the server's agreements, one ticked, then saved.
            var convenio = Convenios.GetConveniosWebSuscritosYNoSuscritos().First(c => !c.IsSuscrito);
            convenio.IsSelected = true;
            Convenios.SaveConveniosWebDownloaderCliente(new[] { convenio });

            var suscrito = Assert.Single(Convenios.GetConveniosWebSuscritosYNoSuscritos(), c => c.CodigoWebExterno == convenio.CodigoWebExterno);
            Assert.True(suscrito.IsSuscrito);
            Assert.False(suscrito.IsSelectable);
            Assert.Contains(Convenios.GetConveniosWebSuscritos(), c => c.CodigoWebExterno == convenio.CodigoWebExterno);

            // Marked to drop and saved: no longer subscribed.
            suscrito.IsBaja = true;
            Convenios.SaveConveniosWebDownloaderCliente(new[] { suscrito });
            Assert.False(Convenios.GetConveniosWebSuscritosYNoSuscritos().Single(c => c.CodigoWebExterno == convenio.CodigoWebExterno).IsSuscrito);
        }

        [Fact]
        public void ACentresAgreementIsBroughtToTheYearItsMasterAgreementMovedTo()
        {
            var datos = EmpresaConConvenioYDosTrabajadores("A10", ConvenioDeDosConceptos("A10"));
            // EditConvenio: the agreement moves to 2027, its 2027 categories a 3 % raise on the 2026
            // ones (1,720.00 -> 1,771.60, 60.00 -> 61.80, 1,288.00 -> 1,326.64), which stay.
            NuevoAnyo(datos, 2027, 1.03m);

            // ActualizacionConvenioEmpresa: the centre and the agreement chosen; the comparison offers
            // the 2027 categories, each line beside the centre's 2026 one.
            var empresa = new EmpresaLaboralListDto { Id = datos.Empresa.Id };
            var centro = new CentroListDto { Id = datos.Centro.Id };
            var convenio = Convenios.GetAll().Single(c => c.Id == datos.Maestro.Id);
            var opcion = new OpcionConvenioComparableDto();
            var comparable = Convenios.GetConvenioComparableDto(convenio, empresa, centro, opcion);
            Assert.Equal(new[] { "2027 1", "2027 2" }, comparable.Categorias.Select(c => c.Anyo + " " + c.Codigo));
            Assert.Equal(new[] { "1 2 1720.00 1771.60", "1 3 60.00 61.80", "2 2 1288.00 1326.64" }, comparable.ConceptosSalariales.Select(c => c.Codigo + " "
                + c.ConceptoSalarialCategoriaConvenioNuevo.CodigoConcepto + " " + Importe(c.ConceptoSalarialCategoriaConvenioCentro.Importe) + " " + Importe(c.ConceptoSalarialCategoriaConvenioNuevo.Importe)));
            Convenios.SaveConvenioComparableDtoToConvenio(convenio, empresa, centro, opcion, comparable);

            using (var context = new RalrolioUnitOfWork())
            {
                // The centre's agreement holds its 2027 categories and lines, on its own concepts, beside the 2026 ones.
                var convenioCentro = context.Set<ConvenioEmpresa>().Find(datos.Convenio.Id);
                Assert.Equal(new[] { "2026 1 2 1720.00", "2026 1 3 60.00", "2026 2 2 1288.00", "2027 1 2 1771.60", "2027 1 3 61.80", "2027 2 2 1326.64" },
                    convenioCentro.Categorias.SelectMany(c => c.ConceptosSalariales.Select(l => c.Anyo + " " + c.Codigo + " " + l.ConceptoSalarial.Codigo + " " + Importe(l.Importe))).OrderBy(x => x));
                Assert.All(convenioCentro.Categorias.SelectMany(c => c.ConceptosSalariales), l => Assert.Contains(l.ConceptoSalarial, convenioCentro.ConceptosSalariales));
                Assert.Single(context.Set<ConvenioEmpresa>().Where(c => c.Centro.Id == datos.Centro.Id));
            }
        }

        [Fact]
        public void AnAgreementDownloadedAgainAndReplacedIsStoredOnce()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            // DescargarConvenioClienteWeb on the server's OFICINAS Y DESPACHOS, downloaded once (the
            // agreements of its Social Security code stored before are first deleted, as their list deletes them).
            var elegido = Convenios.GetConveniosWebSuscritosYNoSuscritos().Single(c => c.CodigoWebExterno == "c0812345");
            foreach (var anterior in Convenios.GetConveniosMaestros(elegido.CodigoRegistro))
                Convenios.Delete(anterior.Id);
            var primero = Convenios.SaveOrUpdate(Convenios.GetConvenioServerDownloader(elegido, null, null, true, false, null));

            // Downloaded again: one agreement has that code and came from the server, so the screen
            // asks, the user answers yes, and it is replaced.
            Assert.Equal(1, Convenios.GetCountConveniosByNumberSS(elegido));
            Assert.True(Convenios.ConvenioExistenteTieneCodiboWebExterno(elegido));
            var segundo = Convenios.SaveOrUpdate(Convenios.GetConvenioServerDownloader(elegido, null, null, true, true, null));

            var guardado = Assert.Single(Convenios.GetConveniosMaestros(elegido.CodigoRegistro));
            Assert.Equal(segundo.Id, guardado.Id);
            Assert.NotEqual(primero.Id, guardado.Id);
            Assert.Equal("c0812345", guardado.CodigoWebExterno);
            // Deleted again, so the other downloads of this agreement find none stored.
            Convenios.Delete(guardado.Id);
        }

        private static string Importe(decimal? importe)
        {
            return importe.Value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
