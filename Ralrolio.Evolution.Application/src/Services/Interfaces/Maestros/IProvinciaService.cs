/*
 * Extends the two-type base service for ProvinciaDto and ProvinciaListDto with a parameterless
 * query that returns full ProvinciaDto entries rather than list DTOs.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface IProvinciaService : IBaseService<ProvinciaDto, ProvinciaListDto>
    {
        IList<ProvinciaDto> GetAllWithPoblaciones();
    }
}
