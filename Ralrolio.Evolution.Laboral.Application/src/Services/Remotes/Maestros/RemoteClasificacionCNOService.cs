/*
 * Attaches the ClasificacionCNO entity and DTO to IClasificacionCNOService through the generic
 * RemoteBaseService. The constructor only forwards the configuration provider and no members are
 * added, so all behavior is inherited.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteClasificacionCNOService : RemoteBaseService<ClasificacionCNO, ClasificacionCNODto, IClasificacionCNOService>, IClasificacionCNOService
    {
        public RemoteClasificacionCNOService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
