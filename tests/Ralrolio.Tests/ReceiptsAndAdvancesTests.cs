using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// Bonus and arrears receipts, the advance maximum, and the contributions of manual arrears and bonuses above the
    /// maximum base (2026: common 4.70%, unemployment 1.55%, training 0.10%, MEI 0.15% the worker's; maximum base
    /// 5,101.20; solidarity band 1 0.19% the worker's and 0.96% the employer's). Workers of their own, IRPF 18%.
    /// </summary>
    [Collection("Start")]
    public class ReceiptsAndAdvancesTests
    {
        private static readonly DateTime Agosto = new DateTime(2026, 8, 1);
        private static readonly DateTime Septiembre = new DateTime(2026, 9, 1);
        private static readonly DateTime Octubre = new DateTime(2026, 10, 1);
        private static readonly DateTime Noviembre = new DateTime(2026, 11, 1);

        [Fact]
        public void TheSingleReceiptOfABonusAddsUpBothMonthsAndPrintsAOneMonthBonus()
        {
            // Leire at 2,600, August and September calculated; a bonus of 1,250 over both, paid in October.
            TrabajadorListadoDto leire = TrabajadorConNominas("Leire", "54000001A", 2600m, Agosto, Septiembre);
            int numero = Bonus(leire, 1250m, Agosto, Octubre);
            // 1,250 over the 60 days, 20.83 a day: 624.90 in September and the rest, 625.10, in August.
            // August: common 4.70% 29.38, unemployment 1.55% 9.69 and training 0.10% 0.63, MEI 0.15% 0.94, IRPF 18%
            // 112.52: 153.16. September: 29.37, 9.69 and 0.62, 0.94, 112.48: 153.10. Together 1,250.00, 306.26 and
            // 943.74 (471.94 + 471.80).
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            NominaDto recibo = Assert.Single(listado.GetDatosReciboBonus(new List<TrabajadorListadoDto> { leire }, Octubre, TipoImpresionReciboAtrasoEnum.UnicoRecibo, numero, 1));
            Assert.Equal(new[] { 1250m, 306.26m, 943.74m }, new[] { recibo.TotalDevengos, recibo.TotalDeducciones, recibo.LiquidoPercibir });

            // Unai at 2,100 (above the group's minimum base), September calculated; a bonus of 360 in September alone, paid in October: one arrear,
            // nothing merged. 4.70% 16.92, 1.55% 5.58 and 0.10% 0.36, 0.15% 0.54, IRPF 18% 64.80: 88.20, net 271.80.
            TrabajadorListadoDto unai = TrabajadorConNominas("Unai", "54000002G", 2100m, Septiembre);
            numero = Bonus(unai, 360m, Septiembre, Octubre);
            recibo = Assert.Single(listado.GetDatosReciboBonus(new List<TrabajadorListadoDto> { unai }, Octubre, TipoImpresionReciboAtrasoEnum.UnicoRecibo, numero, 1));
            Assert.Equal(new[] { 360m, 88.20m, 271.80m }, new[] { recibo.TotalDevengos, recibo.TotalDeducciones, recibo.LiquidoPercibir });
        }

        [Fact]
        public void TheReceiptsScreensMergedBonusReceiptKeepsItsFirstMonthsPeriod()
        {
            // Oihane at 2,600, August and September calculated; a bonus of 1,250 over both, paid in October.
            TrabajadorListadoDto oihane = TrabajadorConNominas("Oihane", "54000008X", 2600m, Agosto, Septiembre);
            Bonus(oihane, 1250m, Agosto, Octubre);

            // The payslip receipts screen's bonus receipts of October merged into one (GeneracionRecibosSalarialesViewModel):
            // both months' 1,250, kept as August's, 1 to 31 August.
            NominaDto recibo = Assert.Single(ContainerBootstrapper.Resolve<INominasService>().GetSueldosFicheroDeBonus(oihane, Octubre, Noviembre.AddSeconds(-1), true));
            Assert.Equal(1250m, recibo.TotalDevengos);
            Assert.Equal("01/08/2026 - 31/08/2026", recibo.PeriodoLiquidacion);
        }

        [Fact]
        public void AskingTheAdvanceMaximumLeavesTheStoredAdvanceForThePayslipToDeduct()
        {
            // Iratxe at 2,600 (no extra pays' share in the base): common 4.70% 122.20, unemployment 1.55% 40.30,
            // training 0.10% 2.60, MEI 0.15% 3.90 and IRPF 18% 468.00: October's net 1,963.00.
            TrabajadorListadoDto iratxe = TrabajadorConNominas("Iratxe", "54000003M", 2600m);
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            Func<DateTime, decimal> maximo = dia => service.GetImporteMaximoAnticipo(new AnticipoDto { FechaInicio = dia, DescontarNomina = true }, service.GetDeudasTrabajador(iratxe.Id));

            // On the 15th, 15 of the 30 days: 981.50; after an advance of 600, (1,963.00 - 600) x 15 / 30 = 681.50.
            Assert.Equal(981.50m, maximo(new DateTime(2026, 10, 15)));
            iratxe.Importe = 600m;
            Assert.Equal(string.Empty, service.GenerarAnticipos(new DateTime(2026, 10, 15), true, false, new List<TrabajadorListadoDto> { iratxe }));
            Assert.Equal(681.50m, maximo(new DateTime(2026, 10, 15)));

            // Asked again on the 31st, twice: the month's net less the 600, each time (the asks discount nothing).
            Assert.Equal(1363.00m, maximo(new DateTime(2026, 10, 31)));
            Assert.Equal(1363.00m, maximo(new DateTime(2026, 10, 31)));
            Anticipo anticipo = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Anticipo>().Single(a => a.Trabajador.Id == iratxe.Id);
            Assert.False(anticipo.Cancelado);
            Assert.Empty(anticipo.Descuentos ?? new List<DescuentoDeuda>());

            // October's payslip deducts the 600 (concept 287): net 1,363.00.
            Nomina octubre = WorkerPayrollTests.Calcular(iratxe.Id, Octubre);
            Assert.Equal(600m, octubre.ConceptosSalariales.Where(c => c.Codigo == "287").Sum(c => c.Deduccion));
            Assert.Equal(1363.00m, octubre.LiquidoPercibir);
        }

        [Fact]
        public void OnTheLastDayOfFebruaryTheAdvanceMaximumIsTheMonthsNet()
        {
            // Ane at 2,600: February's net 1,963.00 (as October's above) over its 30 active days.
            TrabajadorListadoDto ane = TrabajadorConNominas("Ane", "54000004Y", 2600m);
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            Func<DateTime, decimal> maximo = dia => service.GetImporteMaximoAnticipo(new AnticipoDto { FechaInicio = dia, DescontarNomina = true }, service.GetDeudasTrabajador(ane.Id));

            // The 28th is the last day: the whole net; the 27th, 27 of the 30 days: 1,766.70.
            Assert.Equal(1963.00m, maximo(new DateTime(2026, 2, 28)));
            Assert.Equal(1766.70m, maximo(new DateTime(2026, 2, 27)));
        }

        [Fact]
        public void AManualArrearAboveTheMaximumBaseDeductsMeiAndSolidarityAndCostsTheEmployersSolidarityAndASecondFindsNoRoom()
        {
            // Aitor at 4,900, October calculated; 400 of manual arrears for October
            // from the arrears edit screen, accrued in November.
            Nomina octubre = WorkerPayrollTests.Calcular(TrabajadorConNominas("Aitor", "54000005F", 4900m).Id, Octubre);
            DatosAtrasoDto datos = AtrasoManual(octubre, 400m);
            AtrasoDto atraso = Assert.Single(datos.Atrasos);

            // 201.20 up to the maximum base and 198.80 above it. The worker's: common 4.70% 9.46 and MEI 0.15% 0.30
            // (DtoCC 9.76), solidarity 0.19% of 198.80 0.38, unemployment 1.55% 3.12 and training 0.10% 0.20, IRPF of
            // the arrears at 15% of 400 60.00: 73.46. The employer's on 201.20: common 23.60% 47.48, AT/EP 0.65% 1.31 and 0.35% 0.70,
            // unemployment 5.50% 11.07, training 0.60% 1.21, wage guarantee 0.20% 0.40, MEI 0.75% 1.51 (63.68), and
            // solidarity 0.96% of 198.80 1.91: 65.59.
            Assert.Equal(new[] { 201.20m, 9.76m, 3.32m }, new[] { atraso.BCCAlta, atraso.DtoCC, atraso.DtoCP });
            Assert.Equal(new[] { 0.30m, 0.38m }, new[] { Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorMEI), Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1) });
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 198.80m, 1.91m }, new[] { solidaridad.Base, solidaridad.Aportacion });
            Assert.Equal(new[] { 73.46m, 65.59m }, new[] { atraso.Calculo.TotalDeducciones, atraso.CosteEmpresaSegSocial });

            // Saved; a second revision of 200 for October: the first took October up to the maximum base (4,900 + 400 =
            // 5,300), so no base is left and all 200 is above it: the worker's solidarity 0.19% 0.38, the employer's
            // 0.96% 1.92, his whole cost.
            ContainerBootstrapper.Resolve<IDatosAtrasoService>().SaveOrUpdate(datos);
            atraso = Assert.Single(AtrasoManual(octubre, 200m).Atrasos);
            Assert.Equal(new[] { 0m, 0m, 0.38m }, new[] { atraso.BCCAlta, atraso.BCPAlta, Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1) });
            solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 200m, 1.92m, 1.92m }, new[] { solidaridad.Base, solidaridad.Aportacion, atraso.CosteEmpresaSegSocial });
        }

        [Fact]
        public void ABonusAtTheMinimumBaseCostsTheEmployersMeiOnTheCommonContingenciesBase()
        {
            // Nerea at 1,875 (group 1, raised to its minimum base of 1,989.28), September calculated; a bonus of 180 in
            // September, paid in October: 1,875 + 180 = 2,055, 65.72 above the minimum for the common contingencies; the
            // professional contingencies' minimum is under 1,875, so all 180 for them.
            TrabajadorListadoDto nerea = TrabajadorConNominas("Nerea", "54000007D", 1875m, Septiembre);
            Bonus(nerea, 180m, Septiembre, Octubre);

            // The bonus listing. The employer's: common 23.60% of 65.72 15.51 and MEI 0.75% of it 0.49 (not 1.35 on 180);
            // on 180 AT/EP 0.65% 1.17 and 0.35% 0.63, unemployment 5.50% 9.90, training 0.60% 1.08, wage guarantee 0.20%
            // 0.36: 29.14, cost 209.14. The worker's: common 4.70% 3.09 and MEI 0.15% 0.10 on 65.72, unemployment 1.55%
            // 2.79 and training 0.10% 0.18 on 180: 6.16, TC1 35.30.
            BonusListadoDto fila = Assert.Single(ContainerBootstrapper.Resolve<IBonusService>().GetBonusListado(new List<TrabajadorListadoDto> { nerea }, Octubre, Noviembre.AddSeconds(-1)));
            AtrasoListadoBonusDto linea = Assert.Single(fila.Atrasos);
            Assert.Equal(new[] { 35.30m, 209.14m }, new[] { linea.CosteTC1, linea.TotalCosteEmpresa });
        }

        [Fact]
        public void ABonusAboveTheMaximumBaseDeductsSolidarityAndCostsTheEmployersSolidarity()
        {
            // Ibai at 4,900, October calculated; a bonus of 700 in October, paid in
            // November: 201.20 up to the maximum base and 498.80 above it.
            TrabajadorListadoDto ibai = TrabajadorConNominas("Ibai", "54000006P", 4900m, Octubre);
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { ibai }, Noviembre, new Random().Next(100, 100000), Octubre,
                Noviembre.AddSeconds(-1), Noviembre, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 700m;
            service.CalcularBonus(bonus);
            AtrasoDto atraso = Assert.Single(bonus.Atrasos);

            // The worker's solidarity 0.19% of 498.80: 0.95 (beside MEI 0.15% of 201.20, 0.30); the employer's 0.96%:
            // 4.79, in the cost beside the 63.68 on 201.20 (as the manual arrear's above): 68.47.
            Assert.Equal(201.20m, atraso.BCCAlta);
            Assert.Equal(new[] { 0.30m, 0.95m }, new[] { Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorMEI), Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1) });
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 498.80m, 4.79m }, new[] { solidaridad.Base, solidaridad.Aportacion });
            Assert.Equal(68.47m, atraso.CosteEmpresaSegSocial);
        }

        [Fact]
        public void ABonusAfterAManualArrearOfTheMonthCountsWhatTheArrearContributed()
        {
            // Lorea near the maximum base; a manual arrear of 300 for August, saved: 224.54 of base and 75.46 above it
            // (4,876.66 + 300 = 5,176.66).
            (TrabajadorListadoDto lorea, Nomina agosto) = CercaDelMaximo("Lorea", "70700001W");
            ContainerBootstrapper.Resolve<IDatosAtrasoService>().SaveOrUpdate(AtrasoManual(agosto, 300m));

            // A bonus of 200 in August, paid in September: August holds 5,176.66 already, so no base is left and all 200
            // is above the maximum: the worker's solidarity 0.19% 0.38, the employer's 0.96% 1.92: TC1 0.38 + 1.92 = 2.30,
            // cost 200 + 1.92 = 201.92.
            Bonus(lorea, 200m, Agosto, Septiembre);
            BonusListadoDto fila = Assert.Single(ContainerBootstrapper.Resolve<IBonusService>().GetBonusListado(new List<TrabajadorListadoDto> { lorea }, Septiembre, Octubre.AddSeconds(-1)));
            AtrasoListadoBonusDto linea = Assert.Single(fila.Atrasos);
            Assert.Equal(new[] { 0m, 0m, 2.30m, 201.92m }, new[] { linea.Atraso.BCCAlta, linea.Atraso.BCPAlta, linea.CosteTC1, linea.TotalCosteEmpresa });
        }

        [Fact]
        public void AnAutomaticArrearAfterABonusOfTheMonthCountsWhatTheBonusContributed()
        {
            // Gorka near the maximum base; a bonus of 150 in August, paid in September: 4,876.66 + 150 = 5,026.66, 74.54
            // below the maximum.
            (TrabajadorListadoDto gorka, _) = CercaDelMaximo("Gorka", "70700002A");
            Bonus(gorka, 150m, Agosto, Septiembre);

            // Raised to 4,300 from August: 120 more and the pays' share of it (2 x 358.33 - 696.66 = 20), 140: 74.54 of base
            // and 65.46 above it: the worker's solidarity 0.19% 0.12, the employer's 0.96% 0.63. The employer's on 74.54:
            // common 23.60% 17.59, AT/EP 0.65% 0.48 and 0.35% 0.26, unemployment 5.50% 4.10, training 0.60% 0.45, wage
            // guarantee 0.20% 0.15, MEI 0.75% 0.56 (23.59): 24.22.
            ArrearsTests.SalarioBase(gorka.Id, 4300m);
            Trabajador trabajador = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Trabajador>(gorka.Id);
            AtrasoDto atraso = Assert.Single(Assert.Single(ArrearsTests.AtrasosAutomaticos(trabajador, Agosto, Agosto, devengo: Septiembre)).Atrasos);
            Assert.Equal(new[] { 120m, 20m, 74.54m, 0.12m }, new[] { atraso.BrutoCotizableAtraso, atraso.ImporteProrrataAtraso, atraso.BCCAlta, Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1) });
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 65.46m, 0.63m, 24.22m }, new[] { solidaridad.Base, solidaridad.Aportacion, atraso.CosteEmpresaSegSocial });
        }

        [Fact]
        public void AnAutomaticArrearDeductingAManualArrearOfTheMonthCountsWhatTheArrearContributed()
        {
            // Nahia at 4,150 with two prorated pays (2 x 345.83), August: 4,841.66, 259.54 below the maximum; a manual
            // arrear of 200 for August, saved: 59.54 left.
            (TrabajadorListadoDto nahia, Nomina agosto) = CercaDelMaximo("Nahia", "77700001K", 4150m);
            ContainerBootstrapper.Resolve<IDatosAtrasoService>().SaveOrUpdate(AtrasoManual(agosto, 200m));

            // Raised to 4,250 from August, earlier arrears deducted: 100 more and the pays' share (2 x 354.17 - 691.66 =
            // 16.68), 116.68: 59.54 of base and 57.14 above it: the worker's solidarity 0.19% 0.11, the employer's 0.96%
            // 0.55. The employer's on 59.54: common 23.60% 14.05, AT/EP 0.65% 0.39 and 0.35% 0.21, unemployment 5.50%
            // 3.27, training 0.60% 0.36, wage guarantee 0.20% 0.12, MEI 0.75% 0.45 (18.85): 19.40.
            ArrearsTests.SalarioBase(nahia.Id, 4250m);
            Trabajador trabajador = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Trabajador>(nahia.Id);
            AtrasoDto atraso = Assert.Single(Assert.Single(ArrearsTests.AtrasosAutomaticos(trabajador, Agosto, Agosto, devengo: Septiembre, descontar: true)).Atrasos);
            Assert.Equal(new[] { 100m, 16.68m, 59.54m, 0.11m }, new[] { atraso.BrutoCotizableAtraso, atraso.ImporteProrrataAtraso, atraso.BCCAlta, Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1) });
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 57.14m, 0.55m, 19.40m }, new[] { solidaridad.Base, solidaridad.Aportacion, atraso.CosteEmpresaSegSocial });
        }

        [Fact]
        public void AManualArrearAndABonusOfAPayslipAboveTheMaximumCostTheEmployersSolidarity()
        {
            // Maite at 5,400, August calculated: base 5,101.20 and 298.80 above it, so the payslip holds the worker's 432.
            TrabajadorListadoDto maite = TrabajadorConNominas("Maite", "77700002E", 5400m);
            Nomina agosto = WorkerPayrollTests.Calcular(maite.Id, Agosto);

            // A manual arrear of 120 for August, all above the maximum: the worker's 0.19% 0.23, the employer's 0.96% 1.15,
            // his whole cost.
            AtrasoDto atraso = Assert.Single(AtrasoManual(agosto, 120m).Atrasos);
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            Assert.Equal(new[] { 0.23m, 120m, 1.15m, 1.15m }, new[] { Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST1), solidaridad.Base, solidaridad.Aportacion, atraso.CosteEmpresaSegSocial });

            // A bonus of 300 in August instead, paid in September: band 1 (510.12 wide) has 211.32 left, 88.68 go to band 2.
            // The worker's 0.19% 0.40 and 0.21% 0.19, the employer's 0.96% 2.03 and 1.04% 0.92: TC1 3.54, cost 302.95.
            Bonus(maite, 300m, Agosto, Septiembre);
            BonusListadoDto fila = Assert.Single(ContainerBootstrapper.Resolve<IBonusService>().GetBonusListado(new List<TrabajadorListadoDto> { maite }, Septiembre, Octubre.AddSeconds(-1)));
            AtrasoListadoBonusDto linea = Assert.Single(fila.Atrasos);
            Assert.Equal(new[] { 3.54m, 302.95m }, new[] { linea.CosteTC1, linea.TotalCosteEmpresa });
        }

        [Fact]
        public void AnAutomaticArrearAfterABonusWhollyAboveTheMaximumTakesTheNextBand()
        {
            // Ainhoa at 5,400 (298.80 above the maximum), August calculated; a bonus of 300 in August, paid in September:
            // band 1 full (510.12) and 88.68 in band 2.
            TrabajadorListadoDto ainhoa = TrabajadorConNominas("Ainhoa", "77700003T", 5400m, Agosto);
            Bonus(ainhoa, 300m, Agosto, Septiembre);

            // Raised to 5,500 from August: 100 more, no base left and all of it in band 2: the worker's 0.21% 0.21, the
            // employer's 1.04% 1.04, his whole cost; nothing in band 1.
            ArrearsTests.SalarioBase(ainhoa.Id, 5500m);
            Trabajador trabajador = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Trabajador>(ainhoa.Id);
            AtrasoDto atraso = Assert.Single(Assert.Single(ArrearsTests.AtrasosAutomaticos(trabajador, Agosto, Agosto, devengo: Septiembre)).Atrasos);
            Assert.DoesNotContain(atraso.Calculo.Conceptos, c => c.Codigo == ((int)ConceptosNominaEnum.DeduccionTrabajadorCAST1).ToString() || c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString());
            ConceptoAportacionEmpresa solidaridad = Assert.Single(atraso.Calculo.AportacionesEmpresa, c => c.Codigo == ((int)ConceptosNominaEnum.AportacionEmpresaCAST2).ToString());
            Assert.Equal(new[] { 0m, 0.21m, 100m, 1.04m, 1.04m }, new[] { atraso.BCCAlta, Deduccion(atraso, ConceptosNominaEnum.DeduccionTrabajadorCAST2), solidaridad.Base, solidaridad.Aportacion, atraso.CosteEmpresaSegSocial });
        }

        /// <summary>A worker at 4,180 (or the salary given) with the agreement's two extra pays prorated (2 x 348.33), August calculated: base 4,876.66, 5,101.20 - 4,876.66 = 224.54 below the maximum.</summary>
        private static (TrabajadorListadoDto, Nomina) CercaDelMaximo(string nombre, string nif, decimal salario = 4180m)
        {
            TrabajadorListadoDto trabajador = TrabajadorConNominas(nombre, nif, salario);
            PayrollCalendarAndSickLeaveTests.PagasDelConvenio(trabajador.Id);
            return (trabajador, WorkerPayrollTests.Calcular(trabajador.Id, Agosto));
        }

        private static decimal Deduccion(AtrasoDto atraso, ConceptosNominaEnum concepto)
        {
            return atraso.Calculo.ConceptosSalariales.Single(c => c.Codigo == ((int)concepto).ToString()).Deduccion;
        }

        /// <summary>Manual arrears of the amount over the payslip's month, accrued in the next, calculated as the arrears edit screen does: a new revision.</summary>
        internal static DatosAtrasoDto AtrasoManual(Nomina nomina, decimal importe)
        {
            var service = ContainerBootstrapper.Resolve<IDatosAtrasoService>();
            DatosAtrasoDto datos = service.NewDto();
            datos.Ejercicio = 2026;
            datos.PeriodoDevengo = nomina.FechaInicio.AddMonths(1);
            datos.Trabajador = new TrabajadorListDto { Id = nomina.Trabajador.Id };
            datos.Empresa = new EmpresaListDto { Id = nomina.Empresa.Id };
            datos.Centro = new CentroListDto { Id = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Id };
            datos.Revision = service.GetNextRevision(datos);
            AtrasoDto linea = Assert.Single(service.GetAtrasosManuales(datos), a => a.FechaInicio.Date == nomina.FechaInicio);
            linea.BrutoCotizableAtraso = importe;
            datos.Atrasos.Add(service.CalcularAtrasoManual(datos, linea));
            return datos;
        }

        /// <summary>A bonus of the worker over the months from desde to the month before pago, paid in pago, calculated and saved as its screen does; its number.</summary>
        private static int Bonus(TrabajadorListadoDto trabajador, decimal importe, DateTime desde, DateTime pago)
        {
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            int numero = new Random().Next(100, 100000);
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { trabajador }, pago, numero, desde, pago.AddSeconds(-1), pago,
                ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = importe;
            service.CalcularBonus(bonus);
            service.SaveOrUpdate(bonus);
            return numero;
        }

        /// <summary>A worker of the sample centre at the monthly salary (IRPF 18%), the months calculated, as the listing screens list him.</summary>
        private static TrabajadorListadoDto TrabajadorConNominas(string nombre, string nif, decimal salario, params DateTime[] meses)
        {
            TrabajadorDto trabajador = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo(nombre, nif, new DateTime(2026, 1, 1), salario);
            foreach (DateTime mes in meses)
                WorkerPayrollTests.Calcular(trabajador.Id, mes);
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            return listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), new DateTime(2026, 1, 1), false).Single(t => t.Id == trabajador.Id);
        }
    }
}
