/*
 * Computes a per-hour tutoring bonus for a payroll. Aplica accepts only a null or Nomina salary, a
 * worker outside the training-programme participant case, and a positive prorated hour count.
 * CalcularBonificacion clamps the period dates to the contract, multiplies those hours by the
 * configured hourly cost, and builds the bonus line through NominasFactory. Both paths read the
 * hour count and the cost from IndicadoresCalculo on the worker's file, and that lookup throws
 * when the worker is not in training or the configuration is missing. As a result, Aplica can
 * throw instead of returning false.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    internal class BonificacionHorasTutoriaCalculator : IBonificacionCalculator
    {
        /// <summary>
        /// Concept text and code stamped on every bonus line this calculator produces.
        /// </summary>
        private const string TEXTO_CONCEPTO_NOMINA = "Bonificacion por Tutoria";
        private const int CONCEPTO_NOMINA = 646;

        public bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            // The hour check comes before the programme check, so the configuration lookup inside
            // HorasDeTutoria runs, and may throw, even for workers who would be excluded
            // afterwards.
            return (sueldo == null || sueldo is Nomina) &&
                HorasDeTutoria(calculoNominaBase) > decimal.Zero &&
                !calculoNominaBase.AplicaTrabajadorParticipanteProgramaFormacion();
        }

        public BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            DateTime fechaInicio = calculoNominaBase.FechaInicio;
            // The helper assigns fechaInicio through its out parameter, so the value set just
            // above is always replaced by the contract-adjusted date.
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaInicio, out fechaInicio);
            DateTime fechaFin = calculoNominaBase.FechaFin;
            DiasCalculoNominaHelper.EvaluarFechaFinValida(calculoNominaBase.Ficha.DatosContrato, calculoNominaBase.FechaFin, out fechaFin);

            var parametros = ObtenerIndicadoresCalculo(calculoNominaBase);

            var horasTutoria = HorasDeTutoria(calculoNominaBase);
            // Example: 10 prorated hours at a cost of 15 gives an amount of 150.
            decimal importe = horasTutoria * parametros.CosteHorasTutoria;

            return NominasFactory.CrearBonificacion(
                horasTutoria,
                parametros.CosteHorasTutoria,
                importe,
                TEXTO_CONCEPTO_NOMINA,
                CONCEPTO_NOMINA,
                fechaInicio,
                fechaFin,
                decimal.Zero,
                decimal.Zero,
                decimal.Zero,
                TipoBonificacionEnum.Tutoria);
        }

        public IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // Like the training bonuses, this one has no periods.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the hours to pay: the configured default, or the payroll's own HorasTutoria when
        /// positive, prorated by the days worked and then rounded with RedondearCeiling.
        /// </summary>
        private decimal HorasDeTutoria(CalculoNominaBase calculoNominaBase)
        {
            // Called even when the payroll overrides the hours, so the training and configuration
            // checks always apply.
            var parametros = ObtenerIndicadoresCalculo(calculoNominaBase);
            decimal horasDeTutoria = parametros.NumeroHorasTutoria;

            if (calculoNominaBase.HorasTutoria > decimal.Zero)
            {
                horasDeTutoria = calculoNominaBase.HorasTutoria;
            }

            // The fraction is 1 when the contributed days equal the span that TotalDays gives from
            // the first day of the start month to the end of the end month. Otherwise it is
            // contributed days over base days. Example: 15 of 30 days gives 0.5, so 20 hours
            // become 10.
            decimal fraccionJornada = calculoNominaBase.DiasMesBases > decimal.Zero ?
                (calculoNominaBase.DiasCotizadosAlta == calculoNominaBase.FechaInicio.FirstDayOfMonth().TotalDays(calculoNominaBase.FechaFin.EndOfMonth()) ?
                    decimal.One :
                    calculoNominaBase.DiasCotizadosAlta / calculoNominaBase.DiasMesBases) :
                decimal.Zero;

            // Zero base days yields zero hours, which makes Aplica return false rather than divide
            // by zero.
            horasDeTutoria = calculoNominaBase.DiasMesBases > decimal.Zero ?
                horasDeTutoria * fraccionJornada :
                decimal.Zero;

            return horasDeTutoria.RedondearCeiling();
        }

        /// <summary>
        /// Validates in order (training worker, then DatosParametros, then IndicadoresCalculo) and
        /// throws a translated InvalidOperationException at the first failure.
        /// </summary>
        private IndicadoresCalculo ObtenerIndicadoresCalculo(CalculoNominaBase calculoNominaBase)
        {
            if (!calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel(
                    "NoCalcularBonificacionFormacionDistancia"));
            }

            DatosParametros datosParametros = calculoNominaBase.Ficha.DatosParametros;
            if (datosParametros == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel(
                    "FichaNoConfigDatosParametros"));
            }

            IndicadoresCalculo indicadoresCalculo = datosParametros.IndicadoresCalculo;
            if (indicadoresCalculo == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel(
                    "FichaNoConfigIndicadoresCalculo"));
            }

            return indicadoresCalculo;
        }
    }
}
