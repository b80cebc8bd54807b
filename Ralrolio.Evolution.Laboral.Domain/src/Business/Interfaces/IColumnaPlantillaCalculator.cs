/*
 * Contract for computing one decimal value of a template column. Calcular takes no arguments, so
 * an implementation gets its inputs through its construction or state.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface IColumnaPlantillaCalculator
    {
        decimal Calcular();
    }
}
