/*
 * Offers a single static method returning a new FicheroBasesTrabajadorEnviado from its
 * parameterless constructor, with no other setup performed here.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroBasesTrabajadorEnviadoFactory
    {
        public static FicheroBasesTrabajadorEnviado CreateFicheroBasesTrabajadorEnviado()
        {
        	return new FicheroBasesTrabajadorEnviado();
        }

    }
}
