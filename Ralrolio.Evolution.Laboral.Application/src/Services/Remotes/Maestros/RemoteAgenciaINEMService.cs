/*
 * Pairs the AgenciaINEM entity and DTO with IAgenciaINEMService on the generic RemoteBaseService.
 * Beyond passing the configuration provider to the base constructor it declares nothing, so all
 * interface behavior comes from the base.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteAgenciaINEMService : RemoteBaseService<AgenciaINEM, AgenciaINEMDto, IAgenciaINEMService>, IAgenciaINEMService
    {
        public RemoteAgenciaINEMService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
