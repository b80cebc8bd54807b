/*
 * Creates a PersonaContacto whose Domicilio is already assigned by DomicilioFactory, so callers
 * can set address fields without creating one first.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class PersonaContactoFactory
    {
        public static PersonaContacto CreatePersonaContacto()
        {
            var personaContacto = new PersonaContacto();

            personaContacto.Domicilio = DomicilioFactory.CreateDomicilio();

            return personaContacto;
        }
    }
}
