/*
 * Supplies blank FormatoImpresion instances, with nothing set beyond the type's own constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class FormatoImpresionFactory
    {
        public static FormatoImpresion CreateFormatoImpresion()
        {
            return new FormatoImpresion();
        }
    }
}
