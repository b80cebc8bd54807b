/*
 * Returns the user attached to the principal of the current thread. GetCurrentUser casts
 * Thread.CurrentPrincipal to the application's generic Principal type and returns its identity's
 * user when that user is a RalrolioUserDto; otherwise it raises a SecurityException whose message
 * is a translated label.
 */
using System.Security;
using System.Threading;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Authorization
{        
    public static class RalrolioUserProvider
    {
        public static RalrolioUserDto GetCurrentUser()
        {
            // The as-cast yields null when no principal is set or when it is another principal
            // type, and either case falls through to the exception.
            var principal = Thread.CurrentPrincipal as Principal<RalrolioPermission, Empresa, RalrolioPermissionDto, EmpresaSelectableDto, RalrolioRoleDto>;

            if (principal != null && principal.Identity != null && principal.Identity.User is RalrolioUserDto)
            {
                return (RalrolioUserDto)principal.Identity.User;
            }

            // Throws a SecurityException instead of returning null whenever there is no
            // authenticated RalrolioUserDto. Callers may therefore rely on a non-null result.
            throw new SecurityException(ResourceProviderFactory.TranslateLabel("UsuarioNoAutenticado"));
        }
    }
}
