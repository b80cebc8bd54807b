/*
 * Supplies blank Moneda instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class MonedaFactory
    {
        public static Moneda CreateMoneda()
        {
            return new Moneda();
        }
    }
}
