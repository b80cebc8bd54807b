/*
 * Public contract pairing an Aplica check on a calculation and a Sueldo with a method that returns
 * a BonificacionNomina from the calculation alone.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;


namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IPlanPensionCalculator
    {
        bool Aplica(CalculoNominaBase calculoNominaBase, Sueldo sueldo);

        BonificacionNomina CalcularReduccionPlanPension(CalculoNominaBase calculoNominaBase);
    }
}
