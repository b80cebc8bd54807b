using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The agreement screens (ListConveniosViewModel, EditConvenioViewModel) followed through their
    /// service calls, in their order.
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
            var maestro = Convenios.GetConceptosSalarialesMaestros().Single(c => c.Codigo == 2);
            var concepto = new ConceptoSalarialConvenioDto { Codigo = maestro.Codigo, Descripcion = maestro.Descripcion, DescripcionReducida = maestro.DescripcionReducida };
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
            var datos = EmpresaConConvenioYDosTrabajadores("A9", false, guardado);
            AsignarCategorias(datos, false, null);

            Assert.Equal(new[] { "Oficial", "Peón" }, TrabajadoresDelCentro(datos).Select(f => f.CategoriaTrabajadorList.Descripcion));
            Assert.All(TrabajadoresDelCentro(datos), f => Assert.Equal(datos.Convenio.Id, f.ConvenioTrabajadorList.Id));
            // The centre's copy of the agreement pays each category its salary base.
            Assert.Equal(new[] { 1200m, 950m }, Convenios.GetConvenioEmpresa(datos.Convenio.Id).Categorias.OrderBy(c => c.Codigo).Select(c => Assert.Single(c.ConceptosSalariales).Importe));
            // A delete of the agreement now asks first: a centre uses it.
            Assert.NotEmpty(Convenios.CheckIfConvenioIsUsing(guardado.Codigo));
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
    }
}
