/*
 * Implements IEpigrafeService over the Epigrafe entity and EpigrafeDto, both imported from the
 * Ralrolio.Evolution namespaces rather than the Laboral ones. It declares no members, so every
 * interface member comes from RemoteBaseService.
 */
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteEpigrafeService : RemoteBaseService<Epigrafe, EpigrafeDto, IEpigrafeService>, IEpigrafeService
    {
        //--- constructors region ---

        public RemoteEpigrafeService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
    }
}
