using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class BonusTests
    {
        private static readonly DateTime Diciembre = new DateTime(2026, 12, 1);
        private static readonly DateTime FinDeDiciembre = new DateTime(2026, 12, 31, 23, 59, 59);

        [Fact]
        public void ABonusIsCalculatedOverTheWorkersPayslipsAndListed()
        {
            TrabajadorListadoDto selina = SelinaConSusNominas();
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            Assert.Equal("BonusService", service.GetType().Name);
            int numero = new Random().Next(100, 100000);

            // The bonus as its service prepares it: paid in December, spread over December.
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { selina }, Diciembre, numero, Diciembre, FinDeDiciembre,
                Diciembre, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 1000m;
            service.CalcularBonus(bonus);

            // One arrear for the payslip: the bonus line, no contribution base (her December pay is over
            // the maximum base already) and the IRPF withheld at her rate (18%).
            AtrasoDto atraso = Assert.Single(bonus.Atrasos);
            Assert.Equal(1000m, atraso.BrutoCotizableAtraso);
            Assert.Contains(atraso.Calculo.ConceptosSalariales, c => c.Codigo == ((int)ConceptosNominaEnum.Bonus).ToString() && c.Devengo == 1000m);
            Assert.Equal(new[] { 0m, 0m, 0m }, new[] { atraso.BCCAlta, atraso.BCPAlta, atraso.DtoCC });
            Assert.Equal(180.00m, atraso.DtoIRPFDinerario);
            BonusDto guardado = service.SaveOrUpdate(bonus);

            // The listing screen's call: the workers ticked and the accrual months.
            IList<BonusListadoDto> listado = service.GetBonusListado(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre);
            BonusListadoDto fila = Assert.Single(listado);
            Assert.Contains(fila.Atrasos, a => a.NumeroBonus == numero);
            Assert.All(fila.Atrasos.Where(a => a.NumeroBonus == numero), a => Assert.Equal(1000m, a.Atraso.BrutoCotizableAtraso));

            // The listing of given bonuses (by their ids) holds the same row.
            Assert.Contains(Assert.Single(service.GetBonusListado(new List<int> { guardado.Id })).Atrasos, x => x.NumeroBonus == numero);

            // Deleted as the worker's screen deletes a period's bonuses: the listing has it no more.
            service.Delete(guardado.Id);
            Assert.Empty(service.GetBonusListado(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre));
        }

        [Fact]
        public void ABonusSpreadOverTwoMonthsTakesEachMonthsShareOfTheBaseAgainstThatMonthAlone()
        {
            // Mariana at 3,000 a month (IRPF 15%), February and March calculated; a bonus of 900 paid in April.
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m, Febrero, Marzo);
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            TrabajadorListadoDto trabajador = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), Febrero, false).First(t => t.Id == mariana.Id);
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { trabajador }, Abril, new Random().Next(100, 100000), Febrero,
                Abril.AddSeconds(-1), Abril, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 900m;
            service.CalcularBonus(bonus);

            // 900 over the 60 contribution days, 15 a day: 450 a month, all of it contributing, since each month's
            // 3,000 + 500 (its share of the extra pays) leaves room under the maximum base of 5,101.20 (both
            // months together, 7,000, would leave none). Common 4.70% 21.15; unemployment 1.55% 6.98 + training
            // 0.10% 0.45 = 7.43; IRPF 15% 67.50.
            Assert.Equal(2, bonus.Atrasos.Count);
            foreach (AtrasoDto atraso in bonus.Atrasos)
                Assert.Equal(new[] { 450m, 450m, 450m, 21.15m, 7.43m, 67.50m },
                    new[] { atraso.BrutoCotizableAtraso, atraso.BCCAlta, atraso.BCPAlta, atraso.DtoCC, atraso.DtoCP, atraso.DtoIRPFDinerario });
        }

        private static readonly DateTime Febrero = new DateTime(2026, 2, 1);
        private static readonly DateTime Marzo = new DateTime(2026, 3, 1);
        private static readonly DateTime Abril = new DateTime(2026, 4, 1);

        [Fact]
        public void ComplementaryBasesAreGeneratedForTheWorkersPayslipsAndSaved()
        {
            TrabajadorListadoDto selina = SelinaConSusNominas();
            var service = ContainerBootstrapper.Resolve<IDatosLiquidacionService>();
            Assert.Equal("DatosLiquidacionService", service.GetType().Name);
            foreach (DatosLiquidacionDto guardado in service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre).Where(d => !d.IsNew).ToList())
                service.Delete(guardado.Id);

            // The screen's refresh: one liquidation a payslip of the distribution months, no bases yet.
            DatosLiquidacionDto datos = Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre));
            Assert.True(datos.IsNew);
            LiquidacionDto liquidacion = Assert.Single(datos.Liquidaciones);
            Assert.Equal(Diciembre, liquidacion.FechaInicio);

            // A base entered in the grid: the professional base takes it too, and the row is calculated
            // with the payslip's rates (4.70% common; 1.55% unemployment and 0.10% training).
            liquidacion.BCCAlta = 200m;
            liquidacion.BCPAlta = 200m;
            service.CalcularLiquidacion(liquidacion);
            Assert.Equal(9.40m, liquidacion.DtoCC);
            Assert.Equal(3.30m, liquidacion.DtoCP);
            Assert.True(liquidacion.CosteEmpresaSegSocial > 0);

            service.SaveOrUpdate(datos);
            DatosLiquidacionDto guardados = Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre));
            Assert.False(guardados.IsNew);
            LiquidacionDto guardada = Assert.Single(guardados.Liquidaciones);
            Assert.Equal(new[] { 200m, 200m, 9.40m, 3.30m }, new[] { guardada.BCCAlta, guardada.BCPAlta, guardada.DtoCC, guardada.DtoCP });

            // A saved row changed: the screen removes it and saves again, which writes it anew.
            guardada.BCCAlta = 300m;
            service.EliminarLiquidaciones(guardados, guardada);
            service.SaveOrUpdate(guardados);
            LiquidacionDto cambiada = Assert.Single(Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre)).Liquidaciones);
            Assert.Equal(300m, cambiada.BCCAlta);
            Assert.Equal(14.10m, cambiada.DtoCC);
        }

        /// <summary>
        /// The sample company EJ1 chosen, and Selina (as the listing screens list her) at 1,000 a day with her
        /// December payslip calculated as the results screen calculates them.
        /// </summary>
        internal static TrabajadorListadoDto SelinaConSusNominas()
        {
            StartFixture.SignIn();
            var empresas = ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentros();
            var ej1 = empresas.First(e => e.CodigoEmpresa == "EJ1");
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador trabajador = repositoryFactory.GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            StartFixture.ChooseCompany(trabajador.Empresa.Id);
            // 1,000 a day (key M): 31,000 in December, over the maximum base.
            ArrearsTests.SalarioBase(trabajador.Id, 1000m, ClaveCalculoConceptoSalarial.M);

            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = trabajador.Id } };
            // 2026 lies beyond the automatic IRPF rules (2014-2021): the screen runs with "no automatic IRPF", the record's rate.
            var calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(trabajadores, Diciembre, FinDeDiciembre, true, true, mantenerPorcentajeIrpf: false).ToList();
            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));

            TrabajadorListadoDto selina = ContainerBootstrapper.Resolve<IListadoService>().GetTrabajadores(ej1.Centros.ToList(), Diciembre, false).First(t => t.Id == trabajador.Id);
            selina.IsSelected = true;
            return selina;
        }
    }
}
