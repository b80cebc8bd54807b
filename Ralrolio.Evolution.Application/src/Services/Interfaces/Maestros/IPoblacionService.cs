/*
 * Extends the base service for PoblacionDto with one query returning the PoblacionDto list for a
 * given ProvinciaDto.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface IPoblacionService : IBaseService<PoblacionDto>
    {
        IList<PoblacionDto> GetAllByProvincia(ProvinciaDto Provincia);
    }
}
