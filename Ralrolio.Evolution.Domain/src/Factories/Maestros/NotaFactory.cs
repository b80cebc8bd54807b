/*
 * Supplies blank Nota instances with nothing set beyond the constructor.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class NotaFactory
    {
        public static Nota CreateNota()
        {
            return new Nota();
        }
    }
}
