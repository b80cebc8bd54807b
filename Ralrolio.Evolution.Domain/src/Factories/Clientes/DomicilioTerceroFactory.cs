using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds the addresses of third parties.
    /// </summary>
    public static class DomicilioTerceroFactory
    {
        public static DomicilioTercero CreateDomicilioTercero()
        {
            return new DomicilioTercero();
        }
    }
}
