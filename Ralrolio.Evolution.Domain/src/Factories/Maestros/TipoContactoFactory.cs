/*
 * Supplies blank TipoContacto instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TipoContactoFactory
    {
        public static TipoContacto CreateTipoContacto()
        {
            return new TipoContacto();
        }
    }
}
