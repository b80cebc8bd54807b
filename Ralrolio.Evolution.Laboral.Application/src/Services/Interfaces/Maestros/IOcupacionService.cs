/*
 * Declares the occupation service on the two-type base service, with separate OcupacionDto and
 * OcupacionListDto types, plus a factory for a PorcentajeOcupacionDto.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IOcupacionService : IBaseService<OcupacionDto, OcupacionListDto>
    {
        PorcentajeOcupacionDto CreatePorcentajeOcupacionDto();
    }
}
