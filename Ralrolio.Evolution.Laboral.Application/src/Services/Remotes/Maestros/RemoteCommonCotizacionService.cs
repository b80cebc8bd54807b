/*
 * Exposes the cotizacion contract on the client side by forwarding each call to a remote
 * implementation of the same contract. Both methods pass a lambda to the inherited Invoke, which
 * receives the contract proxy as p. Arguments such as id are captured in that lambda, and the
 * configuration provider goes straight to the base class.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Client = System.ServiceModel.ClientBase<Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros.ICotizacionService<Ralrolio.Evolution.Laboral.Application.Dto.Maestros.CommonCotizacionDto>>;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// Implements both the generic ICotizacionService over CommonCotizacionDto and the non-generic
    /// ICotizacionService, so callers holding either contract reach the same forwarding methods.
    /// </summary>
    public class RemoteCommonCotizacionService : RemoteBaseService<CommonCotizacion, CommonCotizacionDto, ICotizacionService<CommonCotizacionDto>>, ICotizacionService<CommonCotizacionDto>, ICotizacionService
    {
        public RemoteCommonCotizacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public BaseCotizacionDto GetCotizacion(int id)
        {
            return Invoke(p => p.GetCotizacion(id));
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return Invoke(p => p.GetRegimenes());
        }
    }
}
