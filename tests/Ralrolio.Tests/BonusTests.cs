using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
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
            // DtoCC is the worker's solidarity of band 3 (her December is far above the maximum base): 0.24% of 1,000, 2.40.
            Assert.Equal(new[] { 0m, 0m, 2.40m }, new[] { atraso.BCCAlta, atraso.BCPAlta, atraso.DtoCC });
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
            // months together, 7,000, would leave none). Common 4.70% 21.15 and MEI 0.15% 0.68 (DtoCC 21.83);
            // unemployment 1.55% 6.98 + training 0.10% 0.45 = 7.43; IRPF 15% 67.50.
            Assert.Equal(2, bonus.Atrasos.Count);
            foreach (AtrasoDto atraso in bonus.Atrasos)
                Assert.Equal(new[] { 450m, 450m, 450m, 21.83m, 7.43m, 67.50m },
                    new[] { atraso.BrutoCotizableAtraso, atraso.BCCAlta, atraso.BCPAlta, atraso.DtoCC, atraso.DtoCP, atraso.DtoIRPFDinerario });
        }

        [Fact]
        public void ASavedBonusRecalculatedDoesNotCountItsOwnArrearsAgainstTheMaximumBase()
        {
            // Máximo at 3,900 a month (4,550 with the extra pays' share of 650), April and May calculated; a bonus of
            // 900 paid in June: 450 a month, all of it contributing (4,550 + 450 = 5,000, under the maximum base of
            // 5,101.20). Recalculated once saved, its own 450 must not count as already contributed (5,000 + 450 would
            // leave only 101.20 of room).
            var abril = new DateTime(2026, 4, 1);
            var junio = new DateTime(2026, 6, 1);
            Trabajador maximo = ArrearsTests.TrabajadorConNominas("Máximo", 3900m, abril, abril.AddMonths(1));
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            TrabajadorListadoDto trabajador = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), abril, false).First(t => t.Id == maximo.Id);
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { trabajador }, junio, new Random().Next(100, 100000), abril,
                junio.AddSeconds(-1), junio, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 900m;
            service.CalcularBonus(bonus);
            Assert.All(bonus.Atrasos, a => Assert.Equal(new[] { 450m, 450m }, new[] { a.BCCAlta, a.BCPAlta }));
            BonusDto guardado = service.SaveOrUpdate(bonus);
            try
            {
                BonusDto recalculado = service.GetById(guardado.Id);
                service.CalcularBonus(recalculado);
                Assert.Equal(2, recalculado.Atrasos.Count);
                Assert.All(recalculado.Atrasos, a => Assert.Equal(new[] { 450m, 450m, 450m }, new[] { a.BrutoCotizableAtraso, a.BCCAlta, a.BCPAlta }));
            }
            finally
            {
                service.Delete(guardado.Id);
            }
        }

        private static readonly DateTime Febrero = new DateTime(2026, 2, 1);
        private static readonly DateTime Marzo = new DateTime(2026, 3, 1);
        private static readonly DateTime Abril = new DateTime(2026, 4, 1);

        [Fact]
        public void ABonusOverTwoMonthsWithholdsIrpfAndMeiCostsTheEmployerItsSharesAndReadsBackSoInItsListAndReceipts()
        {
            // Máximo at 3,000 a month (IRPF 15%), September and October calculated; a bonus of 1,400 paid in November.
            var septiembre = new DateTime(2026, 9, 1);
            var noviembre = new DateTime(2026, 11, 1);
            Trabajador maximo = ArrearsTests.TrabajadorConNominas("Máximo", 3000m, septiembre, septiembre.AddMonths(1));
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var trabajadores = new List<TrabajadorListadoDto> { listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), septiembre, false).First(t => t.Id == maximo.Id) };
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            int numero = new Random().Next(100, 100000);
            BonusDto bonus = Assert.Single(service.GetBonus(trabajadores, noviembre, numero, septiembre, noviembre.AddSeconds(-1), noviembre,
                ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 1400m;
            service.CalcularBonus(bonus);

            // 1,400 over the 60 contribution days, 23.33 a day: 699.90 in October and the rest, 700.10, in September,
            // all of it contributing (3,500 a month leaves room under 5,101.20). The worker's: common 4.70% 32.90 (DtoCC 33.95 with the MEI);
            // unemployment 1.55% 10.85 + training 0.10% 0.70 = 11.55; MEI 0.15% 1.05; IRPF 15% 105.02 and 104.99:
            // deductions 150.52 (net 549.58) and 150.49 (net 549.41). The employer's: common 23.60% 165.22 and 165.18,
            // AT/EP 0.65% 4.55 and disability and death 0.35% 2.45, unemployment 5.50% 38.51 and 38.49, training 0.60%
            // 4.20, wage guarantee 0.20% 1.40, MEI 0.75% 5.25: 221.58 and 221.52. The TC1 adds the worker's 45.50.
            var esperado = new Dictionary<int, decimal[]>
            {
                { 9, new[] { 700.10m, 33.95m, 11.55m, 1.05m, 105.02m, 221.58m, 150.52m, 549.58m, 267.08m } },
                { 10, new[] { 699.90m, 33.95m, 11.55m, 1.05m, 104.99m, 221.52m, 150.49m, 549.41m, 267.02m } }
            };
            Assert.Equal(2, bonus.Atrasos.Count);
            foreach (AtrasoDto atraso in bonus.Atrasos)
                Assert.Equal(esperado[atraso.FechaInicio.Month].Take(8), new[] { atraso.BCCAlta, atraso.DtoCC, atraso.DtoCP,
                    atraso.Calculo.ConceptosSalariales.Single(c => c.Codigo == ((int)ConceptosNominaEnum.DeduccionTrabajadorMEI).ToString()).Deduccion,
                    atraso.DtoIRPFDinerario, atraso.CosteEmpresaSegSocial, atraso.Calculo.TotalDeducciones, atraso.Calculo.LiquidoPercibir });
            service.SaveOrUpdate(bonus);

            // Read back as the bonus listing reads it (each arrear with its IRPF, TC1 and employer cost) and as the
            // bonus receipts print it.
            BonusListadoDto fila = Assert.Single(service.GetBonusListado(trabajadores, noviembre, noviembre.AddMonths(1).AddSeconds(-1)));
            Assert.Equal(2, fila.Atrasos.Count);
            foreach (AtrasoListadoBonusDto leido in fila.Atrasos)
            {
                decimal[] mes = esperado[leido.Atraso.FechaInicio.Month];
                Assert.Equal(new[] { mes[0], mes[1], mes[2], mes[0], mes[4], mes[4], mes[5], mes[8] }, new[] { leido.Atraso.BCCAlta, leido.Atraso.DtoCC, leido.Atraso.DtoCP,
                    leido.Atraso.IRPFDinerario, leido.Atraso.DtoIRPFDinerario, leido.DescuentoIRPF, leido.Atraso.CosteEmpresaSegSocial, leido.CosteTC1 });
            }
            IList<NominaDto> recibos = listado.GetDatosReciboBonus(trabajadores, noviembre, TipoImpresionReciboAtrasoEnum.UnReciboPorPeriodoAtraso, numero, 1);
            Assert.Equal(2, recibos.Count);
            foreach (NominaDto recibo in recibos)
                Assert.Equal(new[] { esperado[recibo.FechaInicio.Month][0], esperado[recibo.FechaInicio.Month][6], esperado[recibo.FechaInicio.Month][7] },
                    new[] { recibo.TotalDevengos, recibo.TotalDeducciones, recibo.LiquidoPercibir });
        }

        [Fact]
        public void ABonusOverAMonthWithTwoSickLeavesRaisesEachLeavesOwnDaysAtTheRaisedDailyBase()
        {
            // Inés at 3,000 a month (key F), April calculated; two common illnesses in May, 5 to 9 and 18 to 22,
            // entered on the IT screen, and May calculated.
            var abril = new DateTime(2026, 4, 1);
            var junio = new DateTime(2026, 6, 1);
            TrabajadorDto ines = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Inés", "90909090A", new DateTime(2026, 1, 1), 3000m);
            WorkerPayrollTests.Calcular(ines.Id, abril);
            var fichas = ContainerBootstrapper.Resolve<ITrabajadorService>();
            FichaDto ficha = fichas.GetFicha(ines.Fichas.Single().Id);
            foreach (int dia in new[] { 5, 18 })
                ficha.Variaciones.Add(new VariacionPeriodoITDto { Anyo = 2026, Mes = 5, Tipo = TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral,
                    ParteAccidente = new DatosParteAccidenteDto(), FechaBaja = new DateTime(2026, 5, dia), FechaAlta = new DateTime(2026, 5, dia + 4) });
            fichas.SaveFicha(ines.Id, ficha);
            WorkerPayrollTests.Calcular(ines.Id, abril.AddMonths(1));

            // A bonus of 600 over April and May, paid in June.
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            TrabajadorListadoDto trabajador = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), abril, false).First(t => t.Id == ines.Id);
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { trabajador }, junio, new Random().Next(100, 100000), abril,
                junio.AddSeconds(-1), junio, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 600m;
            service.CalcularBonus(bonus);

            // 600 over the 50 days contributed at work (April's 30 and May's 20), 12 a day: April 360 and May 240.
            // April's 360 raises each leave's daily regulatory base from 3,000 / 30 = 100 to (3,000 + 360) / 30 = 112:
            // 12 more a day for each leave's own 5 days, 60 + 60 = 120, both common and professional (each leave's
            // difference over all 10 sick days gave 240).
            AtrasoDto mayo = bonus.Atrasos.Single(a => a.FechaInicio.Month == 5);
            Assert.Equal(new[] { 360m, 240m, 120m, 120m }, new[] { bonus.Atrasos.Single(a => a.FechaInicio.Month == 4).BrutoCotizableAtraso,
                mayo.BrutoCotizableAtraso, mayo.BCCIT, mayo.BCPIT });
        }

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
