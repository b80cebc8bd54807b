/*
 * Client-side implementation of the pagas and garantias concept contract. Each public method hands
 * a lambda to the inherited Invoke, which calls the same-named operation on the contract proxy p.
 * The result is returned unchanged, with no mapping or caching in this class.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Client = System.ServiceModel.ClientBase<Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros.IConceptosPagasGarantiasService>;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteConceptosPagasGarantiasService : RemoteBaseService<ConceptosPagasGarantias, ConceptosPagasGarantiasDto, IConceptosPagasGarantiasService>, IConceptosPagasGarantiasService
    {
        public RemoteConceptosPagasGarantiasService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public IList<ConceptoSalarialDto> GetConceptosSalariales()
        {
            return Invoke(p => p.GetConceptosSalariales());
        }

        /// <summary>
        /// The new concept is built by the remote operation and not constructed locally, so
        /// whatever initial values it carries come from that side.
        /// </summary>
        public ConceptoPagasGarantiasDto NewConcepto()
        {
            return Invoke(p => p.NewConcepto());
        }
    }
}
