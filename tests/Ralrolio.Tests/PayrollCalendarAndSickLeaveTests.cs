using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;
using TrabajadorDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.TrabajadorDto;
using Fie = Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;

namespace Ralrolio.Tests
{
    /// <summary>
    /// Payslips of 2021 for workers of the sample centre as a new user enters them: the centre's 2021 calendar line
    /// from the start, and the contribution base of a 31-day month with sick leave.
    /// </summary>
    [Collection("Start")]
    public class PayrollCalendarAndSickLeaveTests
    {
        /// <summary>
        /// A worker of the sample centre hired on 1 February 2021 (salary base of its record, key F or M) who takes the
        /// agreement's extra pays.
        /// </summary>
        private static TrabajadorDto TrabajadorConPagas(string nombre, string nif, decimal salario, ClaveCalculoConceptoSalarial clave, int mesAlta = 2)
        {
            TrabajadorDto trabajador = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo(nombre, nif, new DateTime(2021, mesAlta, 1), salario, clave);
            PagasDelConvenio(trabajador.Id);
            return trabajador;
        }

        /// <summary>The agreement's extra pays (two, prorated) on the worker's record, as the worker screen copies them on the record's agreement.</summary>
        internal static void PagasDelConvenio(int trabajadorId)
        {
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            FichaDto ficha = service.GetFicha(service.GetById(trabajadorId).Fichas.Single().Id);
            foreach (var paga in service.GetPagasExtraConvenioCentro(ficha.DatosIdentificacion.ConvenioColectivo.Id))
                ficha.PagasExtra.Add(service.NewPagaExtraTrabajador(ficha, paga));
            service.SaveFicha(trabajadorId, ficha);
        }

        [Fact]
        public void A2021PayslipWithTheAutomaticIrpfRateIsCalculatedFromTheStart()
        {
            // 1,950 a month (key F) and the agreement's two extra pays; February 2021 calculated as the results screen does
            // with the automatic IRPF rate: the rate worked out first (the sample centre calculates it automatically), then
            // the payslip on it. Both need the centre's 2021 calendar line, which the start gives it.
            TrabajadorDto julia = TrabajadorConPagas("Julia", "59595959S", 1950m, ClaveCalculoConceptoSalarial.F);
            var febrero = new DateTime(2021, 2, 1);
            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = julia.Id } };
            ContainerBootstrapper.Resolve<ICalculoIRPFService>().CalculateIRPFAutomatico(trabajadores.Single(), febrero);
            CalculoNominaDto calculo = Assert.Single(ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                trabajadores, febrero, febrero.AddMonths(1).AddSeconds(-1), true, true, mantenerPorcentajeIrpf: false));
            Assert.False(calculo.HasError, calculo.MensajeError);
            Nomina nomina = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Nomina>(calculo.Nomina.Id);

            // The rate by hand (2021 rules): the year's pay from February, 11 x 1,950 = 21,450, and the extra pays accrued
            // from 1 February, Christmas 11/12 x 1,950 = 1,787.50 and summer (July to June) 5/12 x 1,950 = 812.50: 24,050.
            // Contributions on the base 1,950 + 2 x 1,950 / 12 = 2,275 a month: 4.70% 106.93 + 1.55% 35.26 + 0.10% 2.28 =
            // 144.47, x 11 = 1,589.17. Net 22,460.83 (no reduction above 16,825), less 2,000 other expenses: base 20,460.83.
            // Scale: 12,450 x 19% + 7,750 x 24% + 260.83 x 30% = 4,303.749, less the personal minimum's 5,550 x 19% =
            // 1,054.50: 3,249.249, of 24,050 13.5104%; on February's 1,950: 263.45.
            ConceptoSalarialNomina irpf = nomina.ConceptosSalariales.Single(c => c.Codigo == "420");
            Assert.Equal(new[] { 1950m, 13.5104m, 263.45m }, new[] { irpf.Importe, irpf.Cantidad, irpf.Deduccion });
        }

        [Fact]
        public void SickDaysInAThirtyOneDayMonthCountTheDaysAtWorkAsTheSalaryDoes()
        {
            // 1,950 a month (key F) and the agreement's two extra pays: April 2021's base 1,950 + 2 x 1,950 / 12 = 2,275.
            TrabajadorDto hugo = TrabajadorConPagas("Hugo", "61616161N", 1950m, ClaveCalculoConceptoSalarial.F);
            Assert.Equal(2275m, WorkerPayrollTests.Calcular(hugo.Id, new DateTime(2021, 4, 1)).BCC);

            // A common illness of 11 to 20 May, entered on the IT screen and saved with the record.
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            FichaDto ficha = service.GetFicha(hugo.Fichas.Single().Id);
            ficha.Variaciones.Add(new VariacionPeriodoITDto { Anyo = 2021, Mes = 5, Tipo = TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral,
                ParteAccidente = new DatosParteAccidenteDto(), FechaBaja = new DateTime(2021, 5, 11), FechaAlta = new DateTime(2021, 5, 20) });
            service.SaveFicha(hugo.Id, ficha);

            // May has 31 days; the month counts as 30. Salary for 30 - 10 sick days: 1,950 / 30 x 20 = 1,300. The contribution
            // base counts the days at work as the salary does, 20: the pay 1,300 and 20/30 of each extra pay's monthly share,
            // 162.50 x 20 / 30 = 108.33 (each pay's share rounded, as the program rounds them), 216.66; then the 10 sick days
            // at April's base a day, 2,275 / 30 = 75.8333, 758.33: 1,300 + 216.66 + 758.33 = 2,274.99 (21 days at work and 9
            // sick days gave 1,300 + 227.50 + 682.50 = 2,210).
            Nomina mayo = WorkerPayrollTests.Calcular(hugo.Id, new DateTime(2021, 5, 1));
            ConceptoSalarialNomina salario = mayo.ConceptosSalariales.Single(c => c.Codigo == "2");
            Assert.Equal(new[] { 20m, 1300m }, new[] { salario.Cantidad, salario.Devengo });
            Assert.Equal(new[] { 216.66m, 2274.99m }, new[] { mayo.ImporteProrrata, mayo.BCC });
        }

        /// <summary>
        /// A worker on 2,100 a month (or the salary given; key F) with the agreement's two extra pays, given a NAF, and a
        /// common illness (or the contingency given) from baja (to alta, or open) read from an INSS notice.
        /// </summary>
        private static TrabajadorDto ConBajaINSS(string nombre, string nif, int mesAlta, string cuenta, DateTime baja, DateTime? alta, decimal salario = 2100m,
            ContingenciaEnum contingencia = ContingenciaEnum.EnfermedadComun)
        {
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto trabajador = TrabajadorConPagas(nombre, nif, salario, ClaveCalculoConceptoSalarial.F, mesAlta);
            trabajador.NAFCodigoProvincia = "28";
            trabajador.NAFCodigoCuentaCotizacion = cuenta;
            trabajador = service.SaveOrUpdate(trabajador);
            // The month before the leave first, the sick day's base its base over 30 days: 2,100 + 2 x 2,100 / 12 = 2,450, 81.6667.
            Assert.Equal(salario * 14 / 12, WorkerPayrollTests.Calcular(trabajador.Id, new DateTime(2021, baja.Month - 1, 1)).BCC);
            AvisoINSS(trabajador, new DatosIncapacidadTemporalDto { FechaBajaIT = baja, FechaFinIT = alta, IndicadorRecaida = "N", Contingencia = contingencia });
            return trabajador;
        }

        /// <summary>
        /// An INSS notice of the worker's leave (a common illness unless it says otherwise) taken as the notices screen takes
        /// it: the leaves the program lacks asked for (this one is offered) and added ticked.
        /// </summary>
        private static void AvisoINSS(TrabajadorDto trabajador, DatosIncapacidadTemporalDto it)
        {
            it.IndicadorCarencia = IndicadorCarenciaEnum.SeAcreditaCarencia;
            var fichero = new FicheroINSSEmpresaDto { DatosINSSEmpresa = { new DatosINSSEmpresaDto { IdentificacionEmpresa = new IdentificacionEmpresaDto(), DatosTrabajadores = {
                new DatosTrabajadorDto { Trabajador = new Fie.TrabajadorDto { Provincia = 28, Numero = long.Parse(trabajador.NAF.Substring(2)) }, DatosIncapacidadesTemporales = { it } } } } } };
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            service.AgregarIncidenciasFicherosINSS(new List<VariacionPeriodoITListadoDto> { Assert.Single(service.GetVariacionesFromDatosFicheroINSS(fichero, false)) });
        }

        [Fact]
        public void SickLeaveHoldingTheMonthsLastDayKeepsItsNaturalDaysAndTheDaysAtWorkTakeTheAdjustment()
        {
            // A leave of 18 to 31 May (31 days): 14 sick days; the salary pays 30 - 14 = 16 days at work, 2,100 / 30 x 16 =
            // 1,120. The base counts them the same: the pay 1,120, 16/30 of each extra pay's monthly share 175, 93.33, twice
            // 186.66, and the 14 sick days at 81.6667, 1,143.33: 2,449.99 (17 days' share and 13 sick days gave 2,380.01).
            TrabajadorDto ana = ConBajaINSS("Ana", "62626262L", 2, "71234567", new DateTime(2021, 5, 18), new DateTime(2021, 5, 31));
            Nomina mayo = WorkerPayrollTests.Calcular(ana.Id, new DateTime(2021, 5, 1));
            ConceptoSalarialNomina salario = mayo.ConceptosSalariales.Single(c => c.Codigo == "2");
            Assert.Equal(new[] { 16m, 1120m }, new[] { salario.Cantidad, salario.Devengo });
            Assert.Equal(new[] { 186.66m, 2449.99m, 30m }, new[] { mayo.ImporteProrrata, mayo.BCC, mayo.DiasCotizados });
        }

        [Fact]
        public void ALeaveWhoseAltaFallsInTheNextMonthIsCarriedIntoIt()
        {
            // A leave of 16 February to 10 March, from an INSS notice, of a worker hired on 1 January.
            TrabajadorDto leo = ConBajaINSS("Leo", "63636363C", 1, "81234567", new DateTime(2021, 2, 16), new DateTime(2021, 3, 10));
            // February (28 days): 13 sick days (16-28), 30 - 13 = 17 days at work, 1,190; the base 1,190, 17/30 of 175 = 99.17,
            // twice 198.34, and 13 x 81.6667 = 1,061.67: 2,450.01 (15 days' share and 15 sick days gave 2,590).
            Nomina febrero = WorkerPayrollTests.Calcular(leo.Id, new DateTime(2021, 2, 1));
            Assert.Equal(new[] { 17m, 1190m }, new[] { febrero.ConceptosSalariales.Single(c => c.Codigo == "2").Cantidad, febrero.ConceptosSalariales.Single(c => c.Codigo == "2").Devengo });
            Assert.Equal(2450.01m, febrero.BCC);

            // March: the leave goes on to the 10th. 10 sick days; days at work 11-31, 21, counted 20 as the salary counts
            // them: 1,400. 1 March is the leave's day 14: days 14-15 (1-2 March) at 60% of 81.6667, 49, by the employer, 98
            // (46); days 16-23 (3-10 March) on the INSS's behalf, 5 x 49 + 3 x 61.25 (75% from day 21) = 428.75 (48). The
            // base 1,400, 20/30 of 175 = 116.67, twice 233.34, and 10 x 81.6667 = 816.67: 2,450.01.
            Nomina marzo = WorkerPayrollTests.Calcular(leo.Id, new DateTime(2021, 3, 1));
            Func<int, ConceptoSalarialNomina> concepto = codigo => marzo.ConceptosSalariales.Single(c => c.Codigo == codigo.ToString());
            Assert.Equal(new[] { 20m, 1400m }, new[] { concepto(2).Cantidad, concepto(2).Devengo });
            Assert.Equal(new[] { 2m, 98m, 8m, 428.75m }, new[] { concepto(46).Cantidad, concepto(46).Devengo, concepto(48).Cantidad, concepto(48).Devengo });
            Assert.Equal(2450.01m, marzo.BCC);
        }

        [Fact]
        public void ARelapseCountsTheEarlierLeaveOnceThoughItStandsInTwoMonths()
        {
            // 1,980 a month: base 1,980 + 2 x 1,980 / 12 = 2,310, the sick day 77.00. Off 24 February to 6 March (5 + 6 = 11
            // days), each month calculated: the leave stands in February and, carried, in March.
            TrabajadorDto rosa = ConBajaINSS("Rosa", "72000001L", 1, "72123456", new DateTime(2021, 2, 24), new DateTime(2021, 3, 6), 1980m);
            for (int mes = 2; mes <= 4; mes++)
                WorkerPayrollTests.Calcular(rosa.Id, new DateTime(2021, mes, 1));
            AvisoINSS(rosa, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 5, 25), IndicadorRecaida = "S", FechaProcesoInicial = new DateTime(2021, 2, 24) });

            // The relapse from 25 May, open, goes on from the 11 days: 25 May is day 12. May, days 12-18: 12-15 at 60% of 77,
            // 46.20, by the employer, 4 x 46.20 = 184.80 (46); 16-18 on the INSS's behalf, 3 x 46.20 = 138.60 (48). June, days
            // 19-48: 2 x 46.20 + 28 x 57.75 (75% from day 21) = 92.40 + 1,617.00 = 1,709.40 (48). Counting the 11 days twice
            // made 25 May day 23: May 46 none and 48 7 x 57.75 = 404.25, June 30 x 57.75 = 1,732.50.
            Nomina mayo = WorkerPayrollTests.Calcular(rosa.Id, new DateTime(2021, 5, 1)), junio = WorkerPayrollTests.Calcular(rosa.Id, new DateTime(2021, 6, 1));
            Func<Nomina, int, ConceptoSalarialNomina> concepto = (nomina, codigo) => nomina.ConceptosSalariales.Single(c => c.Codigo == codigo.ToString());
            Assert.Equal(new[] { 4m, 184.80m, 3m, 138.60m, 30m, 1709.40m }, new[] { concepto(mayo, 46).Cantidad, concepto(mayo, 46).Devengo,
                concepto(mayo, 48).Cantidad, concepto(mayo, 48).Devengo, concepto(junio, 48).Cantidad, concepto(junio, 48).Devengo });
        }

        [Fact]
        public void AnAltaInALaterInssNoticeClosesTheLeaveAndTheCopiesCarriedOn()
        {
            // A leave from 10 March, open in its notice; March and April calculated carry it into April and May.
            TrabajadorDto luz = ConBajaINSS("Luz", "72000002C", 1, "72654321", new DateTime(2021, 3, 10), null);
            WorkerPayrollTests.Calcular(luz.Id, new DateTime(2021, 3, 1));
            WorkerPayrollTests.Calcular(luz.Id, new DateTime(2021, 4, 1));
            // A later notice of the same leave with its alta on 20 April is offered and added: the leave and its April copy
            // hold the alta, and the May copy is gone.
            var alta = new DateTime(2021, 4, 20);
            AvisoINSS(luz, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 10), FechaFinIT = alta, IndicadorRecaida = "N" });
            var variaciones = ContainerBootstrapper.Resolve<ITrabajadorService>().GetFicha(luz.Fichas.Single().Id).Variaciones.OfType<VariacionPeriodoITDto>();
            Assert.Equal(new[] { "3 " + alta, "4 " + alta }, variaciones.OrderBy(v => v.Mes).Select(v => v.Mes + " " + v.FechaAlta));

            // April again: sick to the 20th, at work 21-30, 10 days, 2,100 / 30 x 10 = 700. May: the whole month at work,
            // 2,100, and the base 2,100 + 2 x 175 = 2,450, no sick days (without the alta both were months of sick leave).
            Nomina abril = WorkerPayrollTests.Calcular(luz.Id, new DateTime(2021, 4, 1)), mayo = WorkerPayrollTests.Calcular(luz.Id, new DateTime(2021, 5, 1));
            Func<Nomina, ConceptoSalarialNomina> salario = nomina => nomina.ConceptosSalariales.Single(c => c.Codigo == "2");
            Assert.Equal(new[] { 10m, 700m, 30m, 2100m, 2450m }, new[] { salario(abril).Cantidad, salario(abril).Devengo, salario(mayo).Cantidad, salario(mayo).Devengo, mayo.BCC });
            Assert.DoesNotContain(mayo.ConceptosSalariales, c => (c.Codigo == "46" || c.Codigo == "48") && c.Devengo != 0);
        }

        [Fact]
        public void AWorkAccidentsMonthIsCalculatedWithItsInssBenefitLine()
        {
            // 2,400 a month: base 2,400 + 2 x 2,400 / 12 = 2,800, the day 93.3333. An accident at work (contingency 3) of
            // 20 April to 8 May. April: the accident's day is paid as a day at work, 1-20, 20 x 80 = 1,600; 21-30 on the
            // INSS's behalf at 75% of 93.3333, 70.00, 10 x 70 = 700 (47). Without the masters 47 and 51 the payslip refused.
            TrabajadorDto teo = ConBajaINSS("Teo", "79000001S", 1, "79123456", new DateTime(2021, 4, 20), new DateTime(2021, 5, 8), 2400m, ContingenciaEnum.AccidenteTrabajo);
            Nomina abril = WorkerPayrollTests.Calcular(teo.Id, new DateTime(2021, 4, 1));
            Func<int, ConceptoSalarialNomina> concepto = codigo => abril.ConceptosSalariales.Single(c => c.Codigo == codigo.ToString());
            Assert.Equal(new[] { 20m, 1600m, 10m, 700m }, new[] { concepto(2).Cantidad, concepto(2).Devengo, concepto(47).Cantidad, concepto(47).Devengo });
        }

        [Fact]
        public void AWorkAccidentInTheHiringMonthIsPaidOnTheProfessionalBaseOfTheSimulatedMonth()
        {
            // 1,500 a month from 1 April 2026 with the agreement's two extra pays; an accident at work of 20 April to 8 May.
            // No payslip before it, so the month is simulated: professional base 1,500 + 2 x 1,500 / 12 = 1,750, the day
            // 58.3333, 75% 43.75; 21-30 April 10 x 43.75 = 437.50 (47). The common base (group 1's minimum, 1,989.28, the
            // day 66.3093, 75% 49.732) gave 497.32.
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto pia = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Pía", "79000003V", new DateTime(2026, 4, 1), 1500m);
            PagasDelConvenio(pia.Id);
            pia.NAFCodigoProvincia = "28";
            pia.NAFCodigoCuentaCotizacion = "79765432";
            pia = service.SaveOrUpdate(pia);
            AvisoINSS(pia, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2026, 4, 20), FechaFinIT = new DateTime(2026, 5, 8), IndicadorRecaida = "N",
                Contingencia = ContingenciaEnum.AccidenteTrabajo });
            ConceptoSalarialNomina indemnizacion = WorkerPayrollTests.Calcular(pia.Id, new DateTime(2026, 4, 1)).ConceptosSalariales.Single(c => c.Codigo == "47");
            Assert.Equal(new[] { 10m, 437.50m }, new[] { indemnizacion.Cantidad, indemnizacion.Devengo });
        }

        /// <summary>The month calculated for the worker as the results screen calculates it: each record's payslip, in order.</summary>
        internal static List<Nomina> NominasDelMes(int trabajadorId, DateTime mes)
        {
            Assert.DoesNotContain(ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(new List<BaseDto> { new TrabajadorListadoDto { Id = trabajadorId } },
                mes, mes.AddMonths(1).AddSeconds(-1), true, true, mantenerPorcentajeIrpf: true), c => c.HasError);
            DateTime siguiente = mes.AddMonths(1);
            return ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>()
                .Where(n => n.Trabajador.Id == trabajadorId && n.FechaInicio >= mes && n.FechaInicio < siguiente).OrderBy(n => n.FechaInicio).ToList();
        }

        /// <summary>A concept's days and amount on the payslip; none where the payslip holds no such line.</summary>
        private static decimal[] Concepto(Nomina nomina, int codigo) => nomina.ConceptosSalariales.Where(c => c.Codigo == codigo.ToString())
            .Select(c => new[] { c.Cantidad, c.Devengo }).SingleOrDefault() ?? new decimal[0];

        [Fact]
        public void AnAltaReachesTheLeaveOnTheWorkersEarlierRecord()
        {
            // 2,250 a month: a day 75, the sick day 2,625 / 30 = 87.50, at 60% 52.50. Off from 2 March, open; her own agreement
            // assigned with "Duplicar ficha" from 16 March ends record 1 on 15 March holding the leave to the 15th, and gives
            // record 2 (from the 16th) an open copy.
            TrabajadorDto iris = ConBajaINSS("Iris", "79000002Q", 1, "79654321", new DateTime(2021, 3, 2), null, 2250m);
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            var convenios = ContainerBootstrapper.Resolve<IConvenioService>();
            FichaDto ficha = service.GetFicha(iris.Fichas.Single().Id);
            int centro = ficha.DatosIdentificacion.CentroTrabajo.Id;
            TrabajadorListDto fila = service.GetTrabajadoresAsignacionConveniosCategoria(iris.Empresa.Id, centro).Single(t => t.Id == iris.Id);
            fila.ConvenioAAsignar = convenios.GetConveniosByCentroId(centro).Single(c => c.Id == ficha.DatosIdentificacion.ConvenioColectivo.Id);
            Assert.Empty(convenios.AsignacionConvenioYCategorias(new EmpresaLaboralListDto { Id = iris.Empresa.Id }, new CentroListDto { Id = centro },
                fila.ConvenioAAsignar, null, true, new DateTime(2021, 3, 16), new List<TrabajadorListDto> { fila }, false, false, false).Lineas);
            // A later notice brings the alta on 9 March.
            AvisoINSS(iris, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 2), FechaFinIT = new DateTime(2021, 3, 9), IndicadorRecaida = "N" });

            // Record 1's March (1-15): sick 2-9, 8 days; at work the 1st and 10-15, 7 x 75 = 525. Days 1-3 of the leave
            // (2-4 March) unpaid, days 4-8 (5-9 March) by the employer, 5 x 52.50 = 262.50 (46). With the alta looked for on
            // record 2 only, record 1 stayed sick to the 15th: 1 day 75.00 and 46 11 days 577.50.
            // Record 2's March (16-31) loses its copy, wholly before it: 16-31 less the 31st (the month counts 30), 15 days
            // 1,125.00, prorated 2 x 2,250 / 12 x 15 / 30 = 187.50, no 46; with the copy kept it paid 22 days 1,650.00,
            // prorated 275.00.
            List<Nomina> nominas = NominasDelMes(iris.Id, new DateTime(2021, 3, 1));
            Func<Nomina, int, ConceptoSalarialNomina> concepto = (nomina, codigo) => nomina.ConceptosSalariales.SingleOrDefault(c => c.Codigo == codigo.ToString());
            Assert.Equal(new[] { 7m, 525m, 5m, 262.50m }, new[] { concepto(nominas[0], 2).Cantidad, concepto(nominas[0], 2).Devengo, concepto(nominas[0], 46).Cantidad, concepto(nominas[0], 46).Devengo });
            Assert.Equal(new[] { 15m, 1125m, 187.50m }, new[] { concepto(nominas[1], 2).Cantidad, concepto(nominas[1], 2).Devengo, nominas[1].ImporteProrrata });
            Assert.Null(concepto(nominas[1], 46));
        }

        [Fact]
        public void AnAltaAfterAChangeOfConditionsOnTheWorkerScreenReachesTheNewRecord()
        {
            // 1,950 a month: a day 65, the sick day March's base 2,275 / 30 = 75.8333, at 60% 45.50. Off from 6 April, open;
            // the worker screen's "Duplicar ficha" for a change of conditions: record 1 ends on 15 April and is saved, the
            // copy (no leave: the screen carries none) starts on the 16th on 2,100 and is saved as record 2.
            TrabajadorDto pia = ConBajaINSS("Pia", "84000001E", 2, "84123456", new DateTime(2021, 4, 6), null, 1950m);
            WorkerPayrollTests.CambioDeCondiciones(pia.Id, new DateTime(2021, 4, 15),
                nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = 2100m);
            // A later notice brings the alta on 24 April.
            AvisoINSS(pia, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 4, 6), FechaFinIT = new DateTime(2021, 4, 24), IndicadorRecaida = "N" });

            // Record 1's April (1-15): at work 1-5, 5 x 65 = 325; sick 6-15, days 1-3 of the leave (6-8) unpaid, days 4-10
            // (9-15) by the employer, 7 x 45.50 = 318.50 (46).
            // Record 2's April (16-30): at work 25-30, 6 x 2,100 / 30 = 420; sick 16-24, the leave's days 11-19: 11-15
            // (16-20 April) by the employer, 5 x 45.50 = 227.50 (46), 16-19 (21-24) on the INSS's behalf, still at 60%
            // (75% from day 21), 4 x 45.50 = 182.00 (48). With the alta set on record 1's leave only, record 2 had no leave:
            // 15 days 1,050.00, no 46 or 48.
            List<Nomina> nominas = NominasDelMes(pia.Id, new DateTime(2021, 4, 1));
            Assert.Equal(new[] { 5m, 325m, 7m, 318.50m }, Concepto(nominas[0], 2).Concat(Concepto(nominas[0], 46)));
            Assert.Equal(new[] { 6m, 420m, 5m, 227.50m, 4m, 182m }, Concepto(nominas[1], 2).Concat(Concepto(nominas[1], 46)).Concat(Concepto(nominas[1], 48)));
        }

        [Fact]
        public void AnAltaReachesANewRecordThatStartsAfterTheLeavesMonth()
        {
            // 2,160 a month: the sick day February's base 2,520 / 30 = 84.00, at 60% 50.40, at 75% 63.00. Off from 23 March,
            // open; March calculated carries the leave into April on record 1. A change of conditions on the worker screen:
            // record 1 ends on 7 April, record 2 from the 8th on 2,340 (a day 78). A later notice brings the alta on 27 April.
            TrabajadorDto noa = ConBajaINSS("Noa", "89000001Y", 2, "89123456", new DateTime(2021, 3, 23), null, 2160m);
            WorkerPayrollTests.Calcular(noa.Id, new DateTime(2021, 3, 1));
            WorkerPayrollTests.CambioDeCondiciones(noa.Id, new DateTime(2021, 4, 7),
                nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = 2340m);
            AvisoINSS(noa, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 23), FechaFinIT = new DateTime(2021, 4, 27), IndicadorRecaida = "N" });

            // Record 1's April (1-7): the leave's days 10-15 (1-6 April) by the employer, 6 x 50.40 = 302.40 (46), day 16
            // (7 April) 50.40 (48). Record 2's April (8-30): at work 28-30, 3 x 78 = 234; sick 8-27, the leave's days 17-36
            // on the INSS's behalf, 4 x 50.40 + 16 x 63.00 (75% from day 21, 12 April) = 1,209.60 (48; 46 stands at 0); the
            // base 234, 3/30 of the extra pays' 390 = 39, and 20 x 84 = 1,680: 1,953. With record 2's copy dated in March,
            // April missed it: 23 days 1,794.00, no 46 or 48, BCC 2,093.00.
            List<Nomina> nominas = NominasDelMes(noa.Id, new DateTime(2021, 4, 1));
            Assert.Equal(new[] { 6m, 302.40m, 1m, 50.40m }, Concepto(nominas[0], 46).Concat(Concepto(nominas[0], 48)));
            Assert.Equal(new[] { 3m, 234m, 20m, 1209.60m, 1953m }, Concepto(nominas[1], 2).Concat(Concepto(nominas[1], 48)).Concat(new[] { nominas[1].BCC }));
        }

        [Fact]
        public void AFirstNoticeReadAfterAChangeOfConditionsReachesBothRecords()
        {
            // 2,040 a month (a day 68): the sick day February's base 2,380 / 30 = 79.3333, at 60% 47.60, at 75% 59.50. February
            // and March calculated; a change of conditions on the worker screen: record 1 ends on 7 April, record 2 from the
            // 8th on 2,190 (a day 73). Then the first notice of the leave, from 24 March to its alta on 21 April.
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto ivo = TrabajadorConPagas("Ivo", "93000001F", 2040m, ClaveCalculoConceptoSalarial.F);
            ivo.NAFCodigoProvincia = "28";
            ivo.NAFCodigoCuentaCotizacion = "93123456";
            ivo = service.SaveOrUpdate(ivo);
            WorkerPayrollTests.Calcular(ivo.Id, new DateTime(2021, 2, 1));
            WorkerPayrollTests.Calcular(ivo.Id, new DateTime(2021, 3, 1));
            WorkerPayrollTests.CambioDeCondiciones(ivo.Id, new DateTime(2021, 4, 7),
                nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = 2190m);
            AvisoINSS(ivo, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 24), FechaFinIT = new DateTime(2021, 4, 21), IndicadorRecaida = "N" });

            // March again (record 1): sick 24-31, 8 days, at work 30 - 8 = 22, 22 x 68 = 1,496; the leave's days 4-8 (27-31)
            // by the employer, 5 x 47.60 = 238.00 (46). April: record 1 (1-7) the leave's days 9-15, 7 x 47.60 = 333.20 (46);
            // record 2 (8-30) at work 22-30, 9 x 73 = 657; sick 8-21, the leave's days 16-29 on the INSS's behalf, 5 x 47.60
            // + 9 x 59.50 (75% from day 21, 13 April) = 773.50 (48); the base 657, 9/30 of the extra pays' 365 = 109.50, and
            // 14 x 79.3333 = 1,110.67: 1,877.17. With the leave stored on record 2 only, dated March, it was paid nowhere:
            // March 30 days 2,040.00, no 46; April record 1 7 days 476.00, record 2 23 days 1,679.00.
            Nomina marzo = NominasDelMes(ivo.Id, new DateTime(2021, 3, 1)).Single();
            List<Nomina> abril = NominasDelMes(ivo.Id, new DateTime(2021, 4, 1));
            Assert.Equal(new[] { 22m, 1496m, 5m, 238m }, Concepto(marzo, 2).Concat(Concepto(marzo, 46)));
            Assert.Equal(new[] { 7m, 333.20m }, Concepto(abril[0], 46));
            Assert.Equal(new[] { 9m, 657m, 14m, 773.50m, 1877.17m }, Concepto(abril[1], 2).Concat(Concepto(abril[1], 48)).Concat(new[] { abril[1].BCC }));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ALeaveAcrossTwoChangesOfConditionsReachesTheRecordBetweenThem(bool avisoAbiertoAntes)
        {
            // 1,950 a month: the sick day February's base 2,275 / 30 = 75.8333, at 60% 45.50, at 75% 56.875. February and
            // March calculated; two changes of conditions on the worker screen: record 2 from 8 April on 2,010, record 3 from
            // 20 April on 2,070 (a day 69). The leave, from 25 March to its alta on 24 April, is read in one notice after
            // both changes, or opened by a notice before March is calculated and closed by a later one after them.
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto rut = TrabajadorConPagas("Rut", avisoAbiertoAntes ? "97000002D" : "97000001P", 1950m, ClaveCalculoConceptoSalarial.F);
            rut.NAFCodigoProvincia = "28";
            rut.NAFCodigoCuentaCotizacion = avisoAbiertoAntes ? "97654321" : "97123456";
            rut = service.SaveOrUpdate(rut);
            WorkerPayrollTests.Calcular(rut.Id, new DateTime(2021, 2, 1));
            if (avisoAbiertoAntes)
                AvisoINSS(rut, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 25), IndicadorRecaida = "N" });
            WorkerPayrollTests.Calcular(rut.Id, new DateTime(2021, 3, 1));
            foreach (var cambio in new[] { new { Fin = new DateTime(2021, 4, 7), Salario = 2010m }, new { Fin = new DateTime(2021, 4, 19), Salario = 2070m } })
                WorkerPayrollTests.CambioDeCondiciones(rut.Id, cambio.Fin,
                    nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = cambio.Salario);
            AvisoINSS(rut, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 3, 25), FechaFinIT = new DateTime(2021, 4, 24), IndicadorRecaida = "N" });

            // March again, then April: record 1 (1-7) the leave's days 8-14, 7 x 45.50 = 318.50 (46). Record 2 (8-19) sick
            // all 12 days, its salary at 0 days 0.00: the leave's day 15 (8 April) by the employer, 45.50 (46), days 16-26 on the INSS's
            // behalf, 5 x 45.50 + 6 x 56.875 (75% from day 21, 14 April) = 568.75 (48); 12 contribution days, the base 12 x
            // 75.8333 = 910.00. Record 3 (20-30) at work 25-30, 6 x 69 = 414; sick 20-24, the leave's days 27-31, 5 x
            // 56.875 = 284.38 (48). With no copy of the leave on record 2 it paid 12 days 804.00, base 938.00.
            NominasDelMes(rut.Id, new DateTime(2021, 3, 1));
            List<Nomina> abril = NominasDelMes(rut.Id, new DateTime(2021, 4, 1));
            Assert.Equal(new[] { 7m, 318.50m }, Concepto(abril[0], 46));
            Assert.Equal(new[] { 0m, 0m, 1m, 45.50m, 11m, 568.75m, 12m, 910m }, Concepto(abril[1], 2).Concat(Concepto(abril[1], 46)).Concat(Concepto(abril[1], 48))
                .Concat(new[] { abril[1].DiasCotizados, abril[1].BCC }));
            Assert.Equal(new[] { 6m, 414m, 5m, 284.38m }, Concepto(abril[2], 2).Concat(Concepto(abril[2], 48)));
        }

        [Fact]
        public void AMonthSplitAtTheAltaDayOfASickLeaveCountsThirtyDaysAsOneRecordDoes()
        {
            // 1,860 a month: a day 62, the sick day April's base 2,170 / 30 = 72.3333, at 60% 43.40. Off from 4 May, open;
            // the worker screen's change of conditions from 18 May on 1,950 (a day 65); a later notice brings the alta on 18 May.
            TrabajadorDto eva = ConBajaINSS("Eva", "90000010K", 2, "90123456", new DateTime(2021, 5, 4), null, 1860m);
            WorkerPayrollTests.CambioDeCondiciones(eva.Id, new DateTime(2021, 5, 17),
                nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = 1950m);
            AvisoINSS(eva, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 5, 4), FechaFinIT = new DateTime(2021, 5, 18), IndicadorRecaida = "N" });

            // May (31 days) counts 30, as with one record: record 1 (1-17) at work 1-3, 3 x 62 = 186, sick 4-17, 17 days.
            // Record 2 (18-31) sick the 18th, at work 19-31 less the 31st, 12 x 65 = 780; 13 contribution days; the base 780,
            // 12/30 of each pay's 162.50, 65.00, twice 130.00, and the sick day 72.33: 982.33 (it paid 13 days 845.00, 14
            // contribution days, base 1,058.17: the month counted 31 days).
            List<Nomina> nominas = NominasDelMes(eva.Id, new DateTime(2021, 5, 1));
            Func<Nomina, ConceptoSalarialNomina> salario = nomina => nomina.ConceptosSalariales.Single(c => c.Codigo == "2");
            Assert.Equal(new[] { 3m, 186m, 17m, 12m, 780m, 13m, 982.33m }, new[] { salario(nominas[0]).Cantidad, salario(nominas[0]).Devengo,
                nominas[0].DiasCotizados, salario(nominas[1]).Cantidad, salario(nominas[1]).Devengo, nominas[1].DiasCotizados, nominas[1].BCC });
        }

        [Fact]
        public void AMonthSplitInASickLeaveRunningToItsEndCountsThirtyDaysAsOneRecordDoes()
        {
            // 2,100 a month: a day 70, the sick day June's base 2,450 / 30 = 81.6667, at 60% 49.00. Off from 16 July, open;
            // the worker screen's change of conditions from 24 July on 2,250; a later notice brings the alta on 10 August.
            TrabajadorDto gala = ConBajaINSS("Gala", "94000001J", 2, "94123456", new DateTime(2021, 7, 16), null);
            WorkerPayrollTests.CambioDeCondiciones(gala.Id, new DateTime(2021, 7, 23),
                nueva => nueva.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Single(c => c.CodigoConceptoSalarial == "2").Importe = 2250m);
            AvisoINSS(gala, new DatosIncapacidadTemporalDto { FechaBajaIT = new DateTime(2021, 7, 16), FechaFinIT = new DateTime(2021, 8, 10), IndicadorRecaida = "N" });

            // July (31 days) counts 30, as with one record: 14 days at work and 16 sick. Record 1 (1-23) at work 1-15 less
            // a day, 14 x 70 = 980; sick 16-23, the leave's days 1-3 unpaid, 4-8 by the employer, 5 x 49 = 245 (46); 22
            // contribution days; the base 980, 14/30 of each pay's 175, 81.67, twice 163.34, and 8 x 81.6667 = 653.33:
            // 1,796.67. Record 2 (24-31) sick all 8 days, the leave's days 9-15 by the employer, 7 x 49 = 343 (46), day 16
            // 49 (48); 8 contribution days, the base 653.33. It paid record 1 15 days 1,050.00, 23 contribution days, base
            // 1,878.33, and record 2 7 contribution days, base 571.67: 31 days.
            List<Nomina> nominas = NominasDelMes(gala.Id, new DateTime(2021, 7, 1));
            Assert.Equal(new[] { 14m, 980m, 5m, 245m, 22m, 1796.67m },
                Concepto(nominas[0], 2).Concat(Concepto(nominas[0], 46)).Concat(new[] { nominas[0].DiasCotizados, nominas[0].BCC }));
            Assert.Equal(new[] { 7m, 343m, 1m, 49m, 8m, 653.33m },
                Concepto(nominas[1], 46).Concat(Concepto(nominas[1], 48)).Concat(new[] { nominas[1].DiasCotizados, nominas[1].BCC }));
        }
    }
}
