/*
 * Decides whether a worker's bonus applies to a payroll run and, when it does, works out its
 * periods and leaves the amount to a calculator from
 * ImportePorcentajeBonificacionCalculatorFactory. For Nomina and Atraso payslips it looks at alta,
 * IT, ERE and salarios de tramitación periods. For a ReciboFiniquito it looks only at unused
 * holidays. CalcularBonificacion runs CalcularPeriodos first and then hands this same instance to
 * the factory.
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
    internal class BonificacionAltaBajaEreYSalariosTramitacionCalculator : BonificacionTrabajadorCalculator
    {
        public BonificacionAltaBajaEreYSalariosTramitacionCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        { }

        /// <summary>
        /// The shared rules in base.Aplica are checked first. A null sueldo is treated like a
        /// Nomina, so the check can run before a payslip type is known. The period checks run in
        /// order and the first match returns true, so the later ones are skipped.
        /// </summary>
        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                if ((sueldo == null) || (sueldo is Nomina) || (sueldo is Atraso))
                {
                    if (AplicaPeriodoAlta(calculoNominaBase))
                        return true;

                    if (AplicaPeriodoIT(calculoNominaBase))
                        return true;

                    if (AplicaPeriodoERE(calculoNominaBase))
                        return true;

                    if (AplicaPeriodoSalariosTramitacion(calculoNominaBase))
                        return true;
                }
                else if (sueldo is ReciboFiniquito)
                {
                    // A finiquito is judged only on unused holidays. Any other sueldo type falls
                    // through to false.
                    if (AplicaPeriodoVacacionesNoDisfrutadas(calculoNominaBase, sueldo))
                        return true;
                }
            }

            return false;
        }

        public override BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // This runs first so the periods are in place before this instance is handed to the
            // factory.
            CalcularPeriodos(calculoNominaBase, sueldo);

            var calculator = ImportePorcentajeBonificacionCalculatorFactory.ObtenerCalculador(this);

            // When there is no matching calculator, no bonus line is produced and null is returned
            // instead of a BonificacionNomina.
            if (calculator == null)
                return null;

            return calculator.Calcular(calculoNominaBase, sueldo);
        }

        public override IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            // EndOfDay moves the end date to the last moment of that day, so anything on the final
            // day still falls inside the range.
            var fechaFin = Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();

            // A null sueldo matches neither branch here, so no periods are computed for it even
            // though Aplica accepts null.
            if ((sueldo is Nomina) || (sueldo is Atraso))
            {
                CalculoPeriodosAlta(calculoNominaBase, fechaInicio, fechaFin);
                CalculoPeriodosIT(calculoNominaBase, fechaInicio, fechaFin);
                CalcularPeriodosERE(calculoNominaBase, fechaInicio, fechaFin);
                // This runs after the alta, IT and ERE periods are built, so the part-time
                // adjustment sees all of them.
                AjustarPeriodosTiempoParcial(calculoNominaBase);
            }
            else if (sueldo is ReciboFiniquito)
            {
                CalcularPeriodosVacacionesNoDisfrutadas(calculoNominaBase, fechaInicio, fechaFin);
            }

            // Returns this so the call can be chained.
            return this;
        }
    }
}
