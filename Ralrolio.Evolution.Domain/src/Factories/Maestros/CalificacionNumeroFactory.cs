using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    /// <summary>
    /// Creates an empty number qualifier.
    /// </summary>
    public class CalificacionNumeroFactory
    {
        public static CalificacionNumero CreateCalificacionNumero()
        {
            return new CalificacionNumero();
        }
    }
}
