/*
 * Returns a new MutuaAccidente from its parameterless constructor, with no properties set.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class MutuaAccidenteFactory
    {
        public static MutuaAccidente CreateMutuaAccidente()
        {
            return new MutuaAccidente();
        }
    }
}
