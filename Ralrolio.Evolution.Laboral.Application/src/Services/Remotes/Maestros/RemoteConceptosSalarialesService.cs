/*
 * Client-side implementation of the salary concept contract. Each method wraps one operation of
 * IConceptosSalarialesService in a lambda passed to the inherited Invoke and returns what that
 * call yields. No filtering, caching or mapping happens here, so the concept lists, CRA concepts
 * and IRPF subclaves all arrive exactly as the remote operations produce them.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Client = System.ServiceModel.ClientBase<Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros.IConceptosSalarialesService>;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// The type arguments bind the base class to the ConceptoSalarial entity, its DTO and the
    /// contract whose proxy Invoke supplies as p.
    /// </summary>
    public class RemoteConceptosSalarialesService : RemoteBaseService<ConceptoSalarial, ConceptoSalarialDto, IConceptosSalarialesService>, IConceptosSalarialesService
    {
        public RemoteConceptosSalarialesService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// entityId is captured by the lambda and passed as the argument of the remote clone, and
        /// the copy comes back as a convenio DTO.
        /// </summary>
        public ConceptoSalarialConvenioDto CloneConceptoConvenio(int entityId)
        {
            return Invoke(p => p.CloneConceptoConvenio(entityId));
        }

        /// <summary>
        /// Unlike CloneConceptoConvenio, this returns the domain entity ConceptoSalarial itself
        /// rather than a DTO, so the entity type travels across the contract.
        /// </summary>
        public ConceptoSalarial CloneConceptoConvenioEntity(int entityId)
        {
            return Invoke(p => p.CloneConceptoConvenioEntity(entityId));
        }

        public IList<ConceptoCRADto> GetConceptosCRA()
        {
            return Invoke(p => p.GetConceptosCRA());
        }

        public IList<SubClavePercepcionIrpfDto> GetSubclavesNoResidentes()
        {
            return Invoke(p => p.GetSubclavesNoResidentes());
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestro()
        {
            return Invoke(p => p.GetConceptosSalarialesMaestro());
        }

        /// <summary>
        /// This and the following list methods differ only in which remote operation they name;
        /// each list is exactly what that operation returns.
        /// </summary>
        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestroListDtoForBonus()
        {
            return Invoke(p => p.GetConceptosSalarialesMaestroListDtoForBonus());
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosListDto()
        {
            return Invoke(p => p.GetConceptosSalarialesMaestrosListDto());
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosNoFijos()
        {
            return Invoke(p => p.GetConceptosSalarialesMaestrosNoFijos());
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosPlanPensionListDto()
        {
            return Invoke(p => p.GetConceptosSalarialesMaestrosPlanPensionListDto());
        }

        public IList<SubClavePercepcionIrpfDto> GetSubclavesRetencionDeL()
        {
            return Invoke(p => p.GetSubclavesRetencionDeL());
        }
    }
}
