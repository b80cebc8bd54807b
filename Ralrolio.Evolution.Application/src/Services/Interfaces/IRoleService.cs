using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    /// <summary>
    /// The user roles and the permissions they grant.
    /// </summary>
    public interface IRoleService : IBaseService<RalrolioRoleDto>
    {
    }
}
