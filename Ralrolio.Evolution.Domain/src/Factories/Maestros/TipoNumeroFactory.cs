/*
 * Supplies blank TipoNumero instances, a type from the Empresas entity namespace.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TipoNumeroFactory
    {
        public static TipoNumero CreateTipoNumero()
        {
            return new TipoNumero();
        }
    }
}
