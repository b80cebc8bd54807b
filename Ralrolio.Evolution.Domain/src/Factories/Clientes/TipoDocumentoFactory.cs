/*
 * Returns a fresh TipoDocumento from its parameterless constructor on each call, keeping no state
 * between calls.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds document types.
    /// </summary>
    public static class TipoDocumentoFactory
    {
        public static TipoDocumento CreateTipoDocumento()
        {
            return new TipoDocumento();
        }
    }
}
