/*
 * Bonus calculator for IT, ERE and salarios de tramitación periods on Nomina and Atraso payslips.
 * It never applies to a ReciboFiniquito. Aplica filters with the base rules and the inherited
 * period checks. CalcularBonificacion builds the IT and ERE periods, adjusts them for part-time
 * work and passes this instance to a calculator from
 * ImportePorcentajeBonificacionCalculatorFactory.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    internal class BonificacionBajaEreYSalariosTramitacionCalculator : BonificacionTrabajadorCalculator
    {
        public BonificacionBajaEreYSalariosTramitacionCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        { }

        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                // A null sueldo counts as applicable, so the check can run before a payslip
                // exists. Any other type, finiquitos included, returns false. The first matching
                // period check wins.
                if ((sueldo == null) || (sueldo is Nomina) || (sueldo is Atraso))
                {
                    if (AplicaPeriodoIT(calculoNominaBase))
                        return true;

                    if (AplicaPeriodoERE(calculoNominaBase))
                        return true;

                    if (AplicaPeriodoSalariosTramitacion(calculoNominaBase))
                        return true;
                }
            }

            return false;
        }

        public override BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // The periods are filled before the factory lookup, so this instance already carries
            // them when it is passed on.
            CalcularPeriodos(calculoNominaBase, sueldo);

            var calculator = ImportePorcentajeBonificacionCalculatorFactory.ObtenerCalculador(this);

            // A null from the factory means no bonus is produced.
            if (calculator == null)
                return null;

            return calculator.Calcular(calculoNominaBase, sueldo);
        }

        public override IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            // EndOfDay keeps the whole of the final day inside the range.
            var fechaFin = Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();

            // A null sueldo skips period calculation and just returns this.
            if ((sueldo is Nomina) || (sueldo is Atraso))
            {
                CalculoPeriodosIT(calculoNominaBase, fechaInicio, fechaFin);
                CalcularPeriodosERE(calculoNominaBase, fechaInicio, fechaFin);
                // This adjustment runs last, after the IT and ERE periods exist.
                AjustarPeriodosTiempoParcial(calculoNominaBase);
            }

            return this;
        }
    }
}
