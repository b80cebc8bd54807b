/*
 * Bonus calculator for maternity or paternity leave. It limits period search to that single
 * situation and ties applicability to the payroll's maternity/paternity flag. It also accepts
 * settlement receipts when unused-vacation periods qualify. For those receipts, the base
 * CalcularPeriodos computes vacation periods instead of IT periods.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Calculador de bonificaciones para trabajadores en situación de maternidad/paternidad.
    /// </summary>
    internal class BonificacionMaternidadPaternidadCalculator : BonificacionPeriodoITCalculatorBase
    {
        internal BonificacionMaternidadPaternidadCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        {
        }

        protected override List<TipoSituacionPeriodoEnum> TiposDeIt => new List<TipoSituacionPeriodoEnum>()
        {
            TipoSituacionPeriodoEnum.MaternidadPaternidad
        };

        protected override bool AplicaBonificacion(CalculoNominaBase calculoNominaBase)
        {
            return calculoNominaBase.HasBajaPorMaternidadPaternidad;
        }

        /// <summary>
        /// base.Aplica is called without the salary, so it already evaluates the overridden
        /// AplicaBonificacion. A settlement receipt therefore needs both the leave flag and a
        /// qualifying unused-vacation period. Any other salary type returns false.
        /// </summary>
        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                // For these salary types, AplicaBonificacion ends up evaluated twice with the same
                // input.
                if (sueldo == null || sueldo is Nomina || sueldo is Atraso)
                {
                    return this.AplicaBonificacion(calculoNominaBase);
                }

                // This branch is what lets settlement receipts through; the base class alone
                // rejects them.
                if (sueldo is ReciboFiniquito)
                {
                    return this.AplicaPeriodoVacacionesNoDisfrutadas(calculoNominaBase, sueldo);
                }
            }

            return false;
        }
    }
}
