using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Specifications.Maestros
{
    public class PaisSpecification
    {
        /// <summary>
        /// Selects Spain by its ISO code.
        /// </summary>
        public static ISpecification<Pais> GetSpain()
        {
            return new DirectSpecification<Pais>(x => x.CodigoISO == "ES");
        }
    }
}
