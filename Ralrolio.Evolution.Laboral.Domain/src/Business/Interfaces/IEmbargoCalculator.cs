/*
 * Declares an internal contract with two ways to get a DescuentoDeuda: one from a
 * CalculoNominaBase alone, the other from that calculation together with a Sueldo receipt.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    internal interface IEmbargoCalculator
    {
        DescuentoDeuda CalcularDescuento(CalculoNominaBase calculo);

        DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculo);
    }
}
