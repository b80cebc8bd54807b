/*
 * Provides one static method that returns a new FicheroBasesEnviado built by its parameterless
 * constructor, adding nothing further.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroBasesEnviadoFactory
    {
        public static FicheroBasesEnviado CreateFicheroBasesEnviado()
        {
        	return new FicheroBasesEnviado();
        }

    }
}
