/*
 * Builds a filter over CNAE codes that leaves out the given ids; an empty sequence excludes
 * nothing, so every code matches.
 */
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Domain.Specifications
{
    public static class CodigoCnaeSpecification
    {
        public static ISpecification<CodigoCNAE> GetCodigosCnaeExcluding(IEnumerable<int> idsToExclude)
        {
            // Direct Specification
            return new DirectSpecification<CodigoCNAE>(x => !idsToExclude.Contains(x.Id));
        }
    }
}
