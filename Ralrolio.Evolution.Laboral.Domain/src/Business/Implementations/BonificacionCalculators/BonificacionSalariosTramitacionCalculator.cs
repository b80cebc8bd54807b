/*
 * Bonus calculator for salarios de tramitación. Aplica accepts a Nomina, an Atraso or a null
 * payslip when the base rules pass and the inherited salarios de tramitación check matches.
 * CalcularBonificacion builds IT periods for Nomina and Atraso, adjusts them for part-time work
 * and passes this instance to the calculator from ImportePorcentajeBonificacionCalculatorFactory,
 * returning null if there is none.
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
    internal class BonificacionSalariosTramitacionCalculator : BonificacionTrabajadorCalculator
    {
        public BonificacionSalariosTramitacionCalculator(BonificacionTrabajador bonificacion)
            : base(bonificacion)
        { }

        public override bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo = null)
        {
            if (base.Aplica(calculoNominaBase))
            {
                // A null sueldo is accepted so the check can run before a payslip exists. Any
                // other type returns false.
                if ((sueldo == null) || (sueldo is Nomina) || (sueldo is Atraso))
                {
                    if (AplicaPeriodoSalariosTramitacion(calculoNominaBase))
                        return true;
                }
            }

            return false;
        }

        public override BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            // The periods are built first so they exist before this instance goes to the factory.
            CalcularPeriodos(calculoNominaBase, sueldo);

            var calculator = ImportePorcentajeBonificacionCalculatorFactory.ObtenerCalculador(this);

            // A missing calculator means no bonus, so null is returned.
            if (calculator == null)
                return null;

            return calculator.Calcular(calculoNominaBase, sueldo);
        }

        public override IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            var fechaInicio = Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            // EndOfDay keeps the whole of the last day inside the range.
            var fechaFin = Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();

            if ((sueldo is Nomina) || (sueldo is Atraso))
            {
                CalculoPeriodosIT(calculoNominaBase, fechaInicio, fechaFin);
                // This runs after the IT periods are built so the part-time adjustment covers
                // them.
                AjustarPeriodosTiempoParcial(calculoNominaBase);
            }

            // A null or other sueldo skips both steps, and this is returned either way.
            return this;
        }
    }
}
