/*
 * Authentication provider contract. It binds the generic core provider to this application's user,
 * Empresa, permission and role entities and their DTOs, with EmpresaSelectableDto as the
 * selectable type. It adds one operation that sets the current user's selected Empresa.
 */
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface IRalrolioAuthenticationProvider :
        IAuthenticationProvider<RalrolioUser, Empresa, RalrolioUserDto, EmpresaSelectableDto,
              RalrolioPermission, RalrolioPermissionDto, RalrolioRole, RalrolioRoleDto>,
        IDbContextScoped
    {
        /// <summary>
        /// Only this member carries NotScoped, while the interface as a whole inherits
        /// IDbContextScoped.
        /// </summary>
        [NotScoped]
        void SetCurrentUserSelectedEmpresa(EmpresaSelectableDto ambit);
    }
}
