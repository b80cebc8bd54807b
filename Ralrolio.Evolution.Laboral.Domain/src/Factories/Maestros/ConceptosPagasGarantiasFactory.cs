/*
 * Creates pay-and-guarantee concept entities; the collection form takes an optional code.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class ConceptosPagasGarantiasFactory
    {
        public static ConceptosPagasGarantias CreateConceptosPagasGarantias(int? codigo = null)
        {
            return new ConceptosPagasGarantias()
            {
                Codigo = codigo ?? default(int)
            };
        }

        public static ConceptoPagasGarantias CreateConceptoPagasGarantias()
        {
            return new ConceptoPagasGarantias();
        }
    }
}
