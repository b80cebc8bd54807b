/*
 * Bonus calculator limited to ERE periods. It applies when the base rules pass and an ERE period
 * is found for a Nomina, an Atraso or a payslip not yet known. It then builds the ERE periods,
 * adjusts them for part-time work and hands the amount to the calculator that
 * ImportePorcentajeBonificacionCalculatorFactory picks for this instance.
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
    internal class BonificacionEreCalculator : BonificacionTrabajadorCalculator
    {
        public BonificacionEreCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        { }

        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                // Only a null, Nomina or Atraso sueldo can apply. Any other type returns false
                // without checking ERE.
                if ((sueldo == null) || (sueldo is Nomina) || (sueldo is Atraso))
                {
                    if (AplicaPeriodoERE(calculoNominaBase))
                        return true;
                }
            }

            return false;
        }

        public override BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // The periods are computed before the factory lookup so they are present on this
            // instance.
            CalcularPeriodos(calculoNominaBase, sueldo);

            var calculator = ImportePorcentajeBonificacionCalculatorFactory.ObtenerCalculador(this);

            // With no matching calculator, null is returned and no bonus results.
            if (calculator == null)
                return null;

            return calculator.Calcular(calculoNominaBase, sueldo);
        }

        public override IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            // EndOfDay stretches the end date so that the last day is fully covered.
            var fechaFin = Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();

            // A null sueldo computes no periods and just returns this.
            if ((sueldo is Nomina) || (sueldo is Atraso))
            {
                CalcularPeriodosERE(calculoNominaBase, fechaInicio, fechaFin);
                AjustarPeriodosTiempoParcial(calculoNominaBase);
            }

            return this;
        }
    }
}
