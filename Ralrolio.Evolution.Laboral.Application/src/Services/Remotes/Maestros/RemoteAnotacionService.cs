/*
 * Proxies IAnotacionService over the generic RemoteBaseService for Anotacion and its DTO, adding
 * one forwarding method beyond what the base provides.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteAnotacionService : RemoteBaseService<Anotacion, AnotacionDto, IAnotacionService>, IAnotacionService
    {
        public RemoteAnotacionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public void LimpiarLineasVacias(IList<AnotacionDto> anotaciones)
        {
            // Uses the single-type-argument Invoke overload because nothing is returned; the
            // lambda captures the list and passes it on unchanged.
            Invoke<IAnotacionService>(p => p.LimpiarLineasVacias(anotaciones));
        }
    }
}
