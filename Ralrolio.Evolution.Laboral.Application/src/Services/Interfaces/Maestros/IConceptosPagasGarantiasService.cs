/*
 * Declares the pagas/garantías concepts service: the base operations over
 * ConceptosPagasGarantiasDto, a lookup of salary concepts, and a factory for a single
 * ConceptoPagasGarantiasDto.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IConceptosPagasGarantiasService : IBaseService<ConceptosPagasGarantiasDto>
    {
        IList<ConceptoSalarialDto> GetConceptosSalariales();

        ConceptoPagasGarantiasDto NewConcepto();
    }
}
