/*
 * Binds the AdministracionHacienda entity, its DTO and IAdministracionHaciendaService to the
 * generic RemoteBaseService. The class adds no members of its own, so every interface call runs
 * through the inherited base, built from the configuration provider.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteAdministracionHaciendaService : RemoteBaseService<AdministracionHacienda, AdministracionHaciendaDto, IAdministracionHaciendaService>, IAdministracionHaciendaService
    {
        public RemoteAdministracionHaciendaService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
