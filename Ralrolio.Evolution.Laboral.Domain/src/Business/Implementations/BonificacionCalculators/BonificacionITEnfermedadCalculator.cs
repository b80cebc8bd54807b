/*
 * Narrows the IT-period bonus to sickness-type leave. It applies only when the payroll reports a
 * common-illness leave, and its period search is limited to the listed situation types. Apart from
 * those two points it inherits the base flow, so settlement receipts are never accepted.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Calculador de bonificaciones para trabajadores en IT por enfermedad común o accidente no laboral
    /// </summary>
    internal class BonificacionITEnfermedadCalculator : BonificacionPeriodoITCalculatorBase
    {
        public BonificacionITEnfermedadCalculator(BonificacionTrabajador bonificacion) : base(bonificacion)
        {
        }

        /// <summary>
        /// Replaces the base AplicaPeriodoIT check with the payroll's common-illness flag.
        /// </summary>
        protected override bool AplicaBonificacion(CalculoNominaBase calculoNominaBase)
        {
            return calculoNominaBase.HasBajaPorEnfermedadComun;
        }

        /// <summary>
        /// A new list is built on every access. Periods of other situation types are ignored when
        /// CalculoPeriodosIT runs.
        /// </summary>
        protected override List<TipoSituacionPeriodoEnum> TiposDeIt => new List<TipoSituacionPeriodoEnum>()
        {
            TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral,
            TipoSituacionPeriodoEnum.MenstruacionIncapacitante,
            TipoSituacionPeriodoEnum.InterrupcionEmbarazo,
            TipoSituacionPeriodoEnum.GestacionSemana39
        };
    }
}
