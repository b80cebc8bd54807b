using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>The process screens the menu opens (bonus, advances, blocking, rectification...), followed through their service calls.</summary>
    [Collection("Start")]
    public class ProcessScreensTests
    {
        private static readonly DateTime Febrero = new DateTime(2026, 2, 1);
        private static readonly DateTime Abril = new DateTime(2026, 4, 1);

        /// <summary>The workers of the chosen company's centres between two dates, as the screens' worker grid loads them.</summary>
        private static TrabajadorListadoDto ComoLoListaLaPantalla(Trabajador trabajador, DateTime desde, DateTime hasta)
        {
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            return listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), desde, hasta).Single(t => t.Id == trabajador.Id);
        }

        [Fact]
        public void CalculoBonusCreatesABonusSpreadOverItsMonthsAndReadsItBackByNumber()
        {
            // Mariana at 3,000 a month, February and March calculated; a bonus paid in April over both months.
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m, Febrero, Febrero.AddMonths(1));
            TrabajadorListadoDto trabajador = ComoLoListaLaPantalla(mariana, Febrero, Abril.AddMonths(1).AddSeconds(-1));
            var conceptos = ContainerBootstrapper.Resolve<IConceptosSalarialesService>().GetConceptosSalarialesMaestroListDtoForBonus();
            ConceptoSalarialDto concepto = conceptos.FirstOrDefault();
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            int numero = new Random().Next(100, 100000);
            var seleccionados = new List<TrabajadorListadoDto> { trabajador };

            // Refresh: a new bonus for the number, the amount entered in the grid; Save: calculated and saved.
            BonusDto bonus = Assert.Single(service.GetBonus(seleccionados, Abril, numero, Febrero, Abril.AddSeconds(-1), Abril.AddMonths(1).AddSeconds(-1),
                ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, concepto));
            Assert.True(bonus.IsNew);
            bonus.Importe = 600m;
            service.CalcularBonus(bonus);
            service.SaveOrUpdate(bonus);

            // The refresh after saving reads the stored bonus of that number: 600 over the 60 contribution days
            // of February and March (30 each), 10 a day: 300 a month.
            BonusDto guardado = Assert.Single(service.GetBonus(seleccionados, Abril, numero, Febrero, Abril.AddSeconds(-1), Abril, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, concepto));
            Assert.False(guardado.IsNew);
            Assert.Equal(600m, guardado.Importe);
            Assert.Equal(new[] { Febrero, Febrero.AddMonths(1) }, guardado.Atrasos.Select(a => a.FechaInicio.Date).OrderBy(d => d).ToArray());
            Assert.All(guardado.Atrasos, a => Assert.Equal(300m, a.BrutoCotizableAtraso));

            service.Delete(guardado.Id);
            Assert.True(Assert.Single(service.GetBonus(seleccionados, Abril, numero, Febrero, Abril.AddSeconds(-1), Abril, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, concepto)).IsNew);
        }

        [Fact]
        public void GeneracionAnticiposGeneratesAnAdvanceWithinTheMaximum()
        {
            // Mariana at 3,000 a month; advances in June 2026 (30 days), deducted from the payslip.
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m);
            var junio = new DateTime(2026, 6, 1);
            TrabajadorListadoDto trabajador = ComoLoListaLaPantalla(mariana, junio, junio.AddMonths(1).AddSeconds(-1));
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            Func<DateTime, decimal> maximo = dia => service.GetImporteMaximoAnticipo(new AnticipoDto { FechaInicio = dia, DescontarNomina = true }, service.GetDeudasTrabajador(mariana.Id));

            // The maximum is the month's net pay up to the day: on the 15th, 15 of the 30 days, half of the 30th's.
            decimal alFinal = maximo(new DateTime(2026, 6, 30));
            decimal aMitad = maximo(new DateTime(2026, 6, 15));
            Assert.True(alFinal > 1000m, alFinal.ToString());
            Assert.Equal(Math.Round(alFinal / 2, 2), aMitad);

            // Save: 400 on the 15th, within the maximum, becomes an advance (concept 287) among her debts.
            trabajador.Importe = 400m;
            Assert.Equal(string.Empty, service.GenerarAnticipos(new DateTime(2026, 6, 15), true, false, new List<TrabajadorListadoDto> { trabajador }));
            TrabajadorDeudasDto deudas = service.GetDeudasTrabajador(mariana.Id);
            DeudaBaseDto anticipo = Assert.Single(deudas.Deudas, d => d is AnticipoDto && d.FechaInicio == new DateTime(2026, 6, 15));
            Assert.Equal(400m, anticipo.ImporteTotal);
            Assert.Equal(287, anticipo.Concepto.Codigo);

            // The advance is now a debt of the month: the month's net, and so the maximum, is 400 less.
            Assert.Equal(alFinal - 400m, maximo(new DateTime(2026, 6, 30)));

            deudas.Deudas.Remove(anticipo);
            service.SaveDeudas(deudas);
        }
        [Fact]
        public void GeneracionAnticiposOnTheLastDayOfA31DayMonthAllowsTheMonthsNetAndNoMore()
        {
            // Maximo at 3,000 a month (IRPF 15%), July 2026 calculated: 3,000 less 6.50% of 3,500 (227.50) and 450 of
            // IRPF, a net of 2,322.50 over its 30 active days.
            var julio = new DateTime(2026, 7, 1);
            Trabajador maximo = ArrearsTests.TrabajadorConNominas("M\u00e1ximo", 3000m, julio);
            Assert.Equal(2322.50m, ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>().Single(n => n.Trabajador.Id == maximo.Id && n.FechaInicio == julio).LiquidoPercibir);
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            Func<decimal> alDia31 = () => service.GetImporteMaximoAnticipo(new AnticipoDto { FechaInicio = new DateTime(2026, 7, 31), DescontarNomina = true }, service.GetDeudasTrabajador(maximo.Id));

            // The 31st counts as the 30th, the last active day: the whole net, and after an advance of 500 on the
            // 15th, the net that is left.
            Assert.Equal(2322.50m, alDia31());
            TrabajadorListadoDto trabajador = ComoLoListaLaPantalla(maximo, julio, julio.AddMonths(1).AddSeconds(-1));
            trabajador.Importe = 500m;
            Assert.Equal(string.Empty, service.GenerarAnticipos(new DateTime(2026, 7, 15), true, false, new List<TrabajadorListadoDto> { trabajador }));
            Assert.Equal(1822.50m, alDia31());

            TrabajadorDeudasDto deudas = service.GetDeudasTrabajador(maximo.Id);
            deudas.Deudas.Remove(deudas.Deudas.Single(d => d is AnticipoDto));
            service.SaveDeudas(deudas);
        }

        [Fact]
        public void BloqueoDeProcesosLocksACentresPeriodAndTheCalculationIsRefused()
        {
            // Mariana at 3,000 a month; her centre locked for September 2026 as the screen saves a ticked row.
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m);
            var septiembre = new DateTime(2026, 9, 1);
            var finSeptiembre = septiembre.AddMonths(1).AddSeconds(-1);
            int centroId = mariana.UltimaFicha().DatosIdentificacion.CentroTrabajo.Id;
            var service = ContainerBootstrapper.Resolve<IBloqueoDeProcesosService>();
            Func<CentroListadoDto> fila = () => service.GetEmpresasCentros(septiembre, septiembre.EndOfMonth()).SelectMany(e => e.Centros)
                .Single(c => c.Id == centroId && c.PeriodoInicial == septiembre);
            CentroListadoDto centro = fila();
            Assert.Equal(0, centro.BloqueoId);
            centro.IsLockedCalculoNominas = true;
            service.BloquearDesbloquear(new List<CentroListadoDto> { centro });

            // Locked: the row carries its lock, and the payslip calculation answers the lock and saves nothing.
            centro = fila();
            Assert.True(centro.BloqueoId > 0 && centro.IsLockedCalculoNominas);
            Assert.True(service.EstaProcesoCalculoNominaBloqueado(centroId, septiembre.AddDays(14)));
            Func<CalculoNominaDto> calcular = () => Assert.Single(ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                new List<BaseDto> { new TrabajadorListadoDto { Id = mariana.Id } }, septiembre, finSeptiembre, true, true, mantenerPorcentajeIrpf: true));
            Assert.Equal(ResultadoCalculoNomina.BloqueoCalculoNomina, calcular().Resultado);

            // Unticked and saved: the lock is gone and the month calculates.
            centro.IsLockedCalculoNominas = false;
            service.BloquearDesbloquear(new List<CentroListadoDto> { centro });
            Assert.False(service.EstaProcesoCalculoNominaBloqueado(centroId, septiembre.AddDays(14)));
            Assert.Equal(0, fila().BloqueoId);
            CalculoNominaDto calculo = calcular();
            Assert.False(calculo.HasError, calculo.MensajeError);
            Assert.NotEqual(ResultadoCalculoNomina.BloqueoCalculoNomina, calculo.Resultado);
        }
        [Fact]
        public void SimulacionSalarioWorksOutContributionsWithholdingAndNetPay()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<ISimulacionSalarioService>();
            // The screen offers the general regime's groups; one whose monthly limits hold 2,500.
            LimiteGrupoTarifaDto grupo = service.GetTarifas().First(g => g.MinimoMes <= 2500m && g.MaximoMes >= 2500m);
            var resultado = service.CalculateResultado(new SimulacionSalarioDto
            {
                SueldoBrutoAnual = 30000m, NumeroPagas = 12, Edad = 40, GrupoTarifa = grupo,
                SituacionFamiliar = SituacionFamiliar.SolteroViudoDivorciadoSeparado
            });

            // Contributions 6.35% of 2,500 a month: 158.75, 1,905 a year. Net return 28,095, over 13,260: reduction
            // 2,652; base 30,000 - 1,905 - 2,652 = 25,443. Scale: 2,427.75 + 1,898.75 + (25,443 - 20,200) x 30.5%
            // = 5,925.615, less the personal minimum's 5,550 x 19.5% = 1,082.25: 4,843.365, 16.14455% of the gross.
            // Single with no children: that rate. Net 30,000 - 1,905 - 4,843.365 = 23,251.635, 1,937.636... a month.
            Assert.Equal(1905m, resultado.CuotasSeguridadSocial);
            Assert.Equal(16.14455m, resultado.TipoRetencion);
            Assert.Equal(4843.365m, resultado.RetencionesIRPF);
            Assert.Equal(23251.635m, resultado.SalarioNetoAnual);
            Assert.Equal(1937.64m, Math.Round(resultado.SalarioNetoMensual12Pagas, 2));
        }
    }
}
