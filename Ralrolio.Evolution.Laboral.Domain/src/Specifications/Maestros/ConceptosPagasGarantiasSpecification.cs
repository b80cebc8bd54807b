using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros
{
    /// <summary>
    /// Filters over the groups of concepts that extra pays and guarantees are computed on.
    /// </summary>
    public class ConceptosPagasGarantiasSpecification
    {
        public static ISpecification<ConceptosPagasGarantias> GetConceptosPagasGarantiasByCodigo(int codigo)
        {
            return new DirectSpecification<ConceptosPagasGarantias>(x => x.Codigo == codigo);
        }
    }
}
