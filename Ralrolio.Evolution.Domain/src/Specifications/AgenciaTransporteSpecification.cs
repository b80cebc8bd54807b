/*
 * Builds a filter for transport agencies that belong to one company, given by its id.
 */
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Specifications
{
    public class AgenciaTransporteSpecification
    {
        public static ISpecification<AgenciaTransporte> GetAllAgenciasTransporteByEmpresa(int empresaId)
        {
            // Only 0 is rejected; negative ids pass this check.
            if (empresaId == 0)
            {
                throw new System.ArgumentException("Empresa cannot be new");
            }
            //Direct Specification
            return new DirectSpecification<AgenciaTransporte>(x => x.Empresa.Id == empresaId);
        }
    }
}
