/*
 * Builds a filter for companies with a given NifCif, optionally ignoring one company id.
 */
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Specifications
{
    public class EmpresaSpecification
    {
        public static ISpecification<Empresa> GetEmpresasByNifCif(string nifCif, int? idToExclude = null)
        {
            // Direct Specification
            if (idToExclude.HasValue)
            {
                // With idToExclude 7, company 7 is skipped even when its NifCif matches, and any
                // other match remains.
                return new DirectSpecification<Empresa>(x => x.NifCif == nifCif && x.Id != idToExclude.Value);
            }
            else
            {
                return new DirectSpecification<Empresa>(x => x.NifCif == nifCif);
            }
        }
    }
}
