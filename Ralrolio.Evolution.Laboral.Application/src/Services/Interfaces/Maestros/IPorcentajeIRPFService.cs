/*
 * Declares the IRPF percentage service on the two-type base service, with separate detail and list
 * DTOs, plus factories for a new table line and a new MinoracionDiscapacitadosDto.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IPorcentajeIRPFService : IBaseService<PorcentajeIRPFDto, PorcentajeIRPFListDto>
    {
        LineaPorcentajeIRPFDto NewLineaDto();

        MinoracionDiscapacitadosDto NewMinoracion();
    }
}
