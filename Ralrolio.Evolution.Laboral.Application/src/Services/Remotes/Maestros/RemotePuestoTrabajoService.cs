/*
 * Implements IPuestoTrabajoService by adding one call, DeleteReferences, to what RemoteBaseService
 * supplies, passing the puesto id unchanged through Invoke.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemotePuestoTrabajoService : RemoteBaseService<PuestoTrabajo, PuestoTrabajoDto, IPuestoTrabajoService>, IPuestoTrabajoService
    {
        public RemotePuestoTrabajoService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public void DeleteReferences(int puestoTrabajoId)
        {
            // The void Invoke overload is used, so the caller gets no count of removed references.
            Invoke<IPuestoTrabajoService>(p => p.DeleteReferences(puestoTrabajoId));
		}
    }
}
