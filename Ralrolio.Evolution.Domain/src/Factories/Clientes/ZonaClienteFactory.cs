/*
 * Returns a fresh ZonaCliente from its parameterless constructor on each call, keeping no state
 * between calls.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds customer zones.
    /// </summary>
    public static class ZonaClienteFactory
    {
        public static ZonaCliente CreateZonaCliente()
        {
            return new ZonaCliente();
        }
    }
}
