/*
 * Builds a filter that selects clients whose Empresa has the same Id as the given company.
 */
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Specifications
{
    public class ClienteSpecification
    {
        public static ISpecification<Cliente> GetClienteByEmpresa(Empresa empresa)
        {
            // A company that IsTransient reports as new is refused, and a null empresa throws
            // NullReferenceException before any filter is built.
            if (empresa.IsTransient())
                throw new System.ArgumentException("Empresa cannot be new");

            //Direct Specification
            DirectSpecification<Cliente> spec = new DirectSpecification<Cliente>(x => x.Empresa.Id == empresa.Id);

            return spec;
        }
    }
}
