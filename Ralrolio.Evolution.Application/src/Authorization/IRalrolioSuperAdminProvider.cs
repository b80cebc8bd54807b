using Ralrolio.Core.Application.Authentication;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Authorization
{
    /// <summary>
    /// The built-in super administrator of the suite's users.
    /// </summary>
    public interface IRalrolioSuperAdminProvider : ISuperAdminProvider<RalrolioUser, RalrolioRole, RalrolioPermission, Empresa>, ITransientDependency
    {
    }
}
