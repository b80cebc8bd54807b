/*
 * Supplies blank Idioma instances, leaving every field at its default.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class IdiomaFactory
    {
        public static Idioma CreateIdioma()
        {
            return new Idioma();
        }
    }
}
