/*
 * Supplies blank Traduccion instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TraduccionFactory
    {
        public static Traduccion CreateTraduccion()
        {
            return new Traduccion();
        }
    }
}
