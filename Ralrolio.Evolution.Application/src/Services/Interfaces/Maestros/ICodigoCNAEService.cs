/*
 * Extends the base service for CodigoCNAEDto with a listing that takes list DTOs to exclude, and a
 * LineaCodigoCNAEDto lookup per DTO.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface ICodigoCNAEService : IBaseService<CodigoCNAEDto>
    {
        IList<CodigoCNAEListDto> GetAllCodigosWithLineas(IList<CodigoCNAEListDto> codigosCnaeToExclude);

        IList<LineaCodigoCNAEDto> GetLineasCodigoCnae(CodigoCNAEDto dto);
    }
}
