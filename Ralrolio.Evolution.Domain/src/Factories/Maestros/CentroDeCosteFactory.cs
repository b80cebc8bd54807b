using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    /// <summary>
    /// Creates an empty cost centre, with no values beyond those the constructor sets.
    /// </summary>
    public class CentroDeCosteFactory
    {
        public static CentroDeCoste CreateCentroDeCoste()
        {
            return new CentroDeCoste();
        }
    }
}
