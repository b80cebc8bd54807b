using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros
{
    /// <summary>
    /// Filters over the kinds of address.
    /// </summary>
    public class DomicilioSpecification
    {
        /// <summary>
        /// The registered-office address kind (id "SOC"), the one a centre's main address has.
        /// </summary>
        public static ISpecification<TipoDomicilio> GetTipoDomicilioSocial()
        {
            return new DirectSpecification<TipoDomicilio>(x => x.Id == "SOC");
        }
    }
}
