using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Clientes
{
    /// <summary>
    /// Builds the contact persons of third parties, each with an empty address as PersonaContactoFactory does.
    /// </summary>
    public static class PersonaContactoTerceroFactory
    {
        public static PersonaContactoTercero CreatePersonaContactoTercero()
        {
            return new PersonaContactoTercero { DomicilioCliente = DomicilioFactory.CreateDomicilio() };
        }
    }
}
