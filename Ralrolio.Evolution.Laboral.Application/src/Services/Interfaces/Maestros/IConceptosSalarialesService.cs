/*
 * Declares the salary-concept service: the base operations over ConceptoSalarialDto, several
 * differently filtered lookups that all return lists of that same DTO, a CRA concept lookup, and
 * two lookups of IRPF perception sub-keys.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IConceptosSalarialesService : IBaseService<ConceptoSalarialDto>
    {
        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestro();

        IList<ConceptoCRADto> GetConceptosCRA();

        /// <summary>
        /// Both clone methods take an entity id. This one returns a convenio-level DTO, while
        /// CloneConceptoConvenioEntity returns the domain ConceptoSalarial entity, so callers
        /// choose which layer they receive.
        /// </summary>
        ConceptoSalarialConvenioDto CloneConceptoConvenio(int entityId);

        ConceptoSalarial CloneConceptoConvenioEntity(int entityId);

        IList<SubClavePercepcionIrpfDto> GetSubclavesRetencionDeL();

        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosListDto();

        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosNoFijos();

        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestroListDtoForBonus();

        IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosPlanPensionListDto();

        IList<SubClavePercepcionIrpfDto> GetSubclavesNoResidentes();
    }
}
