/*
 * Internal contract with one method that turns a CalculoNominaBase into an
 * ImportePagaExtraTrabajador.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IImportePagaExtraTrabajadorCalculator
    {
        ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina);
    }
}
