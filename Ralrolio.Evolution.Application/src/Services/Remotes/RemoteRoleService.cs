/*
 * Gives role access with no members of its own. A non-abstract class implementing IRoleService
 * compiles only if RemoteBaseService, built here from the configuration provider, supplies every
 * IRoleService member.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    public class RemoteRoleService : RemoteBaseService<RalrolioRole, RalrolioRoleDto, IRoleService>, IRoleService
    {
        public RemoteRoleService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }      
    }
}
