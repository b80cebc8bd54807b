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
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;
using TrabajadorDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.TrabajadorDto;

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
        /// agreement's extra pays, as the worker screen copies them on the record's agreement.
        /// </summary>
        private static TrabajadorDto TrabajadorConPagas(string nombre, string nif, decimal salario, ClaveCalculoConceptoSalarial clave)
        {
            TrabajadorDto trabajador = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo(nombre, nif, new DateTime(2021, 2, 1), salario, clave);
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            FichaDto ficha = service.GetFicha(trabajador.Fichas.Single().Id);
            foreach (var paga in service.GetPagasExtraConvenioCentro(ficha.DatosIdentificacion.ConvenioColectivo.Id))
                ficha.PagasExtra.Add(service.NewPagaExtraTrabajador(ficha, paga));
            service.SaveFicha(trabajador.Id, ficha);
            return trabajador;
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
    }
}
