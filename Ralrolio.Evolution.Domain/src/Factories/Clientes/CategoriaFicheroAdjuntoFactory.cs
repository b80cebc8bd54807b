/*
 * Returns a fresh CategoriaFicheroAdjunto from its parameterless constructor on each call, and the
 * class keeps no state between calls.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds categories of attached files.
    /// </summary>
    public static class CategoriaFicheroAdjuntoFactory
    {
        public static CategoriaFicheroAdjunto CreateCategoriaFicheroAdjunto()
        {
            return new CategoriaFicheroAdjunto();
        }
    }
}
