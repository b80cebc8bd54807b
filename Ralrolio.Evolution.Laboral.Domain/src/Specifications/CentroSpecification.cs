using System.Linq;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications
{
    /// <summary>
    /// Filters over work centres.
    /// </summary>
    public class CentroSpecification
    {
        /// <summary>
        /// The centres that apply the collective agreement with that code.
        /// </summary>
        public static ISpecification<Centro> GetCentrosByConvenio(string codigoConvenio)
        {
            return new DirectSpecification<Centro>(x => x.Convenios.Any(c => c.Codigo == codigoConvenio));
        }

        /// <summary>
        /// The centres insured against work accidents with that mutual.
        /// </summary>
        public static ISpecification<Centro> GetCentrosByMutua(int mutuaAccidenteId)
        {
            return new DirectSpecification<Centro>(x => x.ConfiguracionSeguridadSocial.MutuaAccidente.Id == mutuaAccidenteId);
        }
    }
}
