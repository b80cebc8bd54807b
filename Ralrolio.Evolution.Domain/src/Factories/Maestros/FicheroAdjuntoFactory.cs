/*
 * Supplies blank FicheroAdjunto instances with no fields set by the factory.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class FicheroAdjuntoFactory
    {
        public static FicheroAdjunto CreateFicheroAdjunto()
        {
            return new FicheroAdjunto();
        }
    }
}
