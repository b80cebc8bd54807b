/*
 * Returns a fresh ActividadCliente from its parameterless constructor on each call, and the class
 * keeps no state between calls.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds customer activities.
    /// </summary>
    public static class ActividadClienteFactory
    {
        public static ActividadCliente CreateActividadCliente()
        {
            return new ActividadCliente();
        }
    }
}
