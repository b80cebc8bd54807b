/*
 * Implements ITipoAnotacionService with a single extra member that passes the whole
 * TipoAnotacionDto, not just its id, to the invoked service through Invoke.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteTipoAnotacionService : RemoteBaseService<TipoAnotacion, TipoAnotacionDto, ITipoAnotacionService>, ITipoAnotacionService
    {
        public RemoteTipoAnotacionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public void EliminarAnotacionAsociadas(TipoAnotacionDto tipoAnotacion)
        {
            // The DTO is handed to the lambda exactly as received, and no result is expected back.
            Invoke<ITipoAnotacionService>(p => p.EliminarAnotacionAsociadas(tipoAnotacion));
        }
    }
}
