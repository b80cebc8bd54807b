/*
 * Client for IOcupacionService over Ocupacion records. It builds on the four-argument
 * RemoteBaseService, whose extra type argument is OcupacionListDto.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteOcupacionService : RemoteBaseService<Ocupacion, OcupacionDto, OcupacionListDto, IOcupacionService>, IOcupacionService
    {
        public RemoteOcupacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public PorcentajeOcupacionDto CreatePorcentajeOcupacionDto()
        {
            // Takes no input and forwards through Invoke, returning the new PorcentajeOcupacionDto
            // produced by that call.
            return Invoke(p => p.CreatePorcentajeOcupacionDto());
        }
    }
}
