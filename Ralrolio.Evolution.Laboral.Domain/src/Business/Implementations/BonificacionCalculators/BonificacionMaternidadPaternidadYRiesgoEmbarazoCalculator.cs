/*
 * Combined bonus calculator that covers both maternity/paternity and pregnancy-risk periods. Its
 * period search includes both situation types. Applicability delegates to the inherited
 * combined-period check instead of a single payroll flag. Like the separate calculators, it
 * accepts payrolls, arrears and, through the unused-vacation check, settlement receipts.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Calculador de bonificaciones para trabajadores en situación de maternidad/paternidad y en situación de riesgo durante el embarazo.
    /// </summary>
    internal class BonificacionMaternidadPaternidadYRiesgoEmbarazoCalculator : BonificacionPeriodoITCalculatorBase
    {
        public BonificacionMaternidadPaternidadYRiesgoEmbarazoCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        {
        }

        /// <summary>
        /// Both situation types feed one CalculoPeriodosIT pass, so consecutive maternity and risk
        /// periods are collected together.
        /// </summary>
        protected override List<TipoSituacionPeriodoEnum> TiposDeIt => new List<TipoSituacionPeriodoEnum>()
        {
            TipoSituacionPeriodoEnum.MaternidadPaternidad,
            TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo
        };

        /// <summary>
        /// Uses the inherited combined check, not the payroll's HasBaja flags, so either situation
        /// can qualify.
        /// </summary>
        protected override bool AplicaBonificacion(CalculoNominaBase calculoNominaBase)
        {
            return this.AplicaPeriodoMaternidadPaternidadRiesgoEmbarazo(calculoNominaBase);
        }

        /// <summary>
        /// The salary-less base.Aplica call already runs AplicaBonificacion. For settlement
        /// receipts, the combined period check and the unused-vacation check must both pass. Other
        /// salary types return false.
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
