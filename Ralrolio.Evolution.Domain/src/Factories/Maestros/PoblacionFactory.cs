/*
 * Supplies blank Poblacion and TipoVia instances; the two methods are independent and set no
 * fields.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class PoblacionFactory
    {
        public static Poblacion CreatePoblacion()
        {
            return new Poblacion();
        }

        public static TipoVia CreateTipoVia()
        {
            return new TipoVia();
        }
    }
}
