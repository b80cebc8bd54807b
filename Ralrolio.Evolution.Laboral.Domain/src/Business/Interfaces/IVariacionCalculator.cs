/*
 * Public contract whose Ejecutar returns nothing, so its effect must show through the calculation
 * passed in or other state.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IVariacionCalculator
    {
        void Ejecutar(CalculoNominaBase calculoNomina);
    }
}
