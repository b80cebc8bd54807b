/*
 * Supplies blank UnidadDeMedida instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class UnidadDeMedidaFactory
    {
        public static UnidadDeMedida CreateUnidadDeMedida()
        {
            return new UnidadDeMedida();
        }
    }
}
