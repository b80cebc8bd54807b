using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Core.Application.Authentication
{
    /// <summary>
    /// Signs users in and out and tells who is signed in; the signed-in user stays in the
    /// thread's principal (<see cref="Principal{TPermission, TAmbit, TPermissionDto, TAmbitDto, TRoleDto}"/>).
    /// </summary>
    public interface IAuthenticationProvider<TUser, TAmbit, TUserDto, TAmbitDto, TPermission, TPermissionDto, TRole, TRoleDto>
        where TUserDto : BaseDto
    {
        /// <summary>
        /// The user with that login and password (with <paramref name="windowsAuthentication"/>,
        /// the signed-in Windows account named by the login), or null; with
        /// <paramref name="setUserIntoPrincipal"/> the user becomes the thread's principal.
        /// </summary>
        TUserDto AuthenticateUser(string login, string password, bool windowsAuthentication = false, bool setUserIntoPrincipal = true);

        /// <summary>
        /// True when the login and password are the built-in super administrator's.
        /// </summary>
        bool IsSuperAdmin(string login, string password);

        bool CurrentUserIsSuperAdmin();

        /// <summary>
        /// The signed-in user, or null.
        /// </summary>
        TUserDto GetCurrentUser();

        void Logout();

        /// <summary>
        /// The version of the services the application talks to.
        /// </summary>
        string GetVersionService();

        /// <summary>
        /// Reads the signed-in user again from the store, so the principal carries its current
        /// data and permissions.
        /// </summary>
        void RefreshCurrentUserIntoIdentity();
    }
}
