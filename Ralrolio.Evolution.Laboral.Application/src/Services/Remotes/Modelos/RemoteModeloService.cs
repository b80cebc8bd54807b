/*
 * Implements IModeloService on InvokationService directly rather than on RemoteBaseService, with
 * no entity or DTO type; it only forwards the configuration provider.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Modelos;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Modelos
{
    public class RemoteModeloService : InvokationService, IModeloService
    {
        public RemoteModeloService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
