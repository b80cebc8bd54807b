using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Core.Application.Authentication
{
    public static class AuthenticationProviderExtensions
    {
        /// <summary>
        /// The id of the signed-in user (0 when nobody is signed in).
        /// </summary>
        public static int GetCurrentUserId<TUser, TAmbit, TUserDto, TAmbitDto, TPermission, TPermissionDto, TRole, TRoleDto>(
            this IAuthenticationProvider<TUser, TAmbit, TUserDto, TAmbitDto, TPermission, TPermissionDto, TRole, TRoleDto> provider)
            where TUserDto : BaseDto
        {
            TUserDto user = provider.GetCurrentUser();
            return user != null ? user.Id : 0;
        }
    }
}
