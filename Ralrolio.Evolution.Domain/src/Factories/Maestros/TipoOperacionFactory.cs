/*
 * CreateTipoOperacion returns a blank TipoOperacionVinculada with nothing else set.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TipoOperacionFactory
    {
        public static TipoOperacionVinculada CreateTipoOperacion()
        {
            return new TipoOperacionVinculada();
        }
    }
}
