/*
 * Provides IPaisService for Pais entities and PaisDto objects entirely through the inherited
 * RemoteBaseService members, and declares only a constructor.
 */
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    // --------------------------------------------------
    // CLASS RemotePaisService
    // --------------------------------------------------
    public class RemotePaisService : RemoteBaseService<Pais, PaisDto, IPaisService>, IPaisService
    {
        /// <summary>
        /// Takes the configuration provider only to hand it to the base constructor, which is the
        /// only setup this class does.
        /// </summary>
        public RemotePaisService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
