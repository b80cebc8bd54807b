/*
 * Supplies blank TipoVinculacion instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TipoVinculacionFactory
    {
        public static TipoVinculacion CreateTipoVinculacion()
        {
            return new TipoVinculacion();
        }
    }
}
