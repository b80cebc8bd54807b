/*
 * Client for IMutuaAccidenteService over MutuaAccidente records. All of its operations are
 * inherited from RemoteBaseService, and the constructor only hands the configuration provider to
 * the base.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteMutuaAccidenteService : RemoteBaseService<MutuaAccidente, MutuaAccidenteDto, IMutuaAccidenteService>, IMutuaAccidenteService
    {
        public RemoteMutuaAccidenteService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        { }
    }
}
