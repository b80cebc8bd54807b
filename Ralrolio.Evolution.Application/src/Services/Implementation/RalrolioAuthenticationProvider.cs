/*
 * Binds the generic AuthenticationProvider to the Ralrolio user, Empresa, permission and role
 * types and their DTOs. It adds one operation: changing which Empresa the current user has
 * selected. That change is made on the user object returned by GetCurrentUser, and nothing here
 * saves it through a repository.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public partial class RalrolioAuthenticationProvider : AuthenticationProvider<RalrolioUser, Empresa, RalrolioUserDto, EmpresaSelectableDto, RalrolioPermission, RalrolioPermissionDto, RalrolioRole, RalrolioRoleDto>, IRalrolioAuthenticationProvider
    {
        public RalrolioAuthenticationProvider(IRepositoryFactory repoFactory, ISuperAdminProvider<RalrolioUser, RalrolioRole, RalrolioPermission, Empresa> superAdminProvider)
            : base(repoFactory, superAdminProvider)
        {
        }

        public void SetCurrentUserSelectedEmpresa(EmpresaSelectableDto ambit)
        {
            RalrolioUserDto currentUser = GetCurrentUser();
            // The check uses == as EmpresaSelectableDto defines it; when the values are equal, the
            // method returns without assigning.
            if (currentUser.SelectedEmpresa == ambit)
                return;
            currentUser.SelectedEmpresa = ambit;
        }
    }
}
