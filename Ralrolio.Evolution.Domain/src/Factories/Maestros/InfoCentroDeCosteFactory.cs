/*
 * Supplies blank InfoCentroDeCoste instances, with nothing set beyond the constructor's own.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class InfoCentroDeCosteFactory
    {
        public static InfoCentroDeCoste CreateInfoCentroDeCoste()
        {
            return new InfoCentroDeCoste();
        }
    }
}
