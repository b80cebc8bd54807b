/*
 * Bonus calculator for pregnancy-risk leave. Its period search covers only the pregnancy-risk
 * situation, and applicability follows the payroll's pregnancy-risk leave flag. Payrolls and
 * arrears use the IT period flow. Settlement receipts qualify through the unused-vacation check,
 * for which the base class computes vacation periods instead.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Calculador de bonificaciones para trabajadores en situación de riesgo durante el embarazo
    /// </summary>
    internal class BonificacionRiesgoEmbarazoCalculator : BonificacionPeriodoITCalculatorBase
    {
        internal BonificacionRiesgoEmbarazoCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        {
        }

        protected override List<TipoSituacionPeriodoEnum> TiposDeIt => new List<TipoSituacionPeriodoEnum>()
        {
            TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo
        };

        protected override bool AplicaBonificacion(CalculoNominaBase calculoNominaBase)
        {
            // Replaces the base AplicaPeriodoIT check with the payroll's pregnancy-risk flag.
            return calculoNominaBase.HasBajaPorRiesgoEmbarazo;
        }

        /// <summary>
        /// The salary-less base.Aplica call already requires AplicaBonificacion. A settlement
        /// receipt therefore needs both the risk flag and a qualifying unused-vacation period, and
        /// other salary types return false.
        /// </summary>
        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                if (sueldo == null || sueldo is Nomina || sueldo is Atraso)
                {
                    return this.AplicaBonificacion(calculoNominaBase);
                }

                if (sueldo is ReciboFiniquito)
                {
                    return this.AplicaPeriodoVacacionesNoDisfrutadas(calculoNominaBase, sueldo);
                }
            }

            return false;
        }
    }
}
