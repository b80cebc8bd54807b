using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// Unlike its sibling proxies, this one takes its entity and DTO from the shared
    /// Ralrolio.Evolution namespaces rather than the Laboral ones.
    /// </summary>
    public class RemoteAgenciaColocacionService : RemoteBaseService<AgenciaColocacion, AgenciaColocacionDto, IAgenciaColocacionService>, IAgenciaColocacionService
    {
        public RemoteAgenciaColocacionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// Sends only the id and returns nothing.
        /// </summary>
        public void DesasignarYBorrarAgencia(int entityId)
        {
            Invoke<IAgenciaColocacionService>(p => p.DesasignarYBorrarAgencia(entityId));
        }
    }
}
