/*
 * Internal contract whose Calcular takes no arguments and returns a decimal, so its inputs must
 * come from the implementing instance.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IImporteTeoricoCalculator
    {
        decimal Calcular();
    }
}
