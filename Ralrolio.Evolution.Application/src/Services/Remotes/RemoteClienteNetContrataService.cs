/*
 * Deletes and looks up ClienteNetContrataDto records by a string key, handing each call to the
 * inherited Invoke as a lambda on an IClienteNetContrataService.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    /// <summary>
    /// Its entity type argument is the base Entity, and its own members deal only in the DTO and a
    /// string key.
    /// </summary>
    public class RemoteClienteNetContrataService : RemoteBaseService<Entity, ClienteNetContrataDto, IClienteNetContrataService>, IClienteNetContrataService
    {
        public RemoteClienteNetContrataService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Uses the Invoke overload with no result type, so nothing comes back to confirm the
        /// delete.
        /// </summary>
        public void DeleteByPK(string pk)
        {
            this.Invoke<IClienteNetContrataService>(p => p.DeleteByPK(pk));
        }

        public ClienteNetContrataDto GetByPK(string pk)
        {
            return this.Invoke<IClienteNetContrataService, ClienteNetContrataDto>(p => p.GetByPK(pk));
        }
    }
}
