/*
 * Supplies blank ModeloValoracion instances, with nothing set beyond the constructor's own.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class ModeloValoracionFactory
    {
        public static ModeloValoracion CreateModeloValoracion()
        {
            return new ModeloValoracion();
        }
    }
}
