/*
 * Signs users in and reports the current user for a generic model of users, roles, permissions and
 * ambits. AuthenticateUser finds the user, either by Windows account or by password hash with the
 * super administrator tried first. SetPrincipal then stores the identity, the permission
 * identifiers and the allowed ambit ids in Thread.CurrentPrincipal. The other members read that
 * principal back through CurrentIdentity, so they see only what was set on the current thread.
 * Logout replaces it with an empty generic principal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Core.Application.Authentication
{
    /// <summary>
    /// Signs users in against the stored users (passwords kept as
    /// <see cref="AuthenticationUtils.CalculateHash"/> of password and login) and the built-in
    /// super administrator, and keeps the signed-in user in the thread's principal.
    /// </summary>
    public abstract class AuthenticationProvider<TUser, TAmbit, TUserDto, TAmbitDto, TPermission, TPermissionDto, TRole, TRoleDto>
        : IAuthenticationProvider<TUser, TAmbit, TUserDto, TAmbitDto, TPermission, TPermissionDto, TRole, TRoleDto>
        where TUser : User<TRole, TPermission, TAmbit>
        where TRole : UserRole<TPermission, TAmbit>
        where TPermission : Permission<TAmbit>
        where TAmbit : class
        where TUserDto : BaseDto
    {
        protected AuthenticationProvider(IRepositoryFactory repositoryFactory, ISuperAdminProvider<TUser, TRole, TPermission, TAmbit> superAdminProvider)
        {
            RepositoryFactory = repositoryFactory;
            SuperAdminProvider = superAdminProvider;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        protected ISuperAdminProvider<TUser, TRole, TPermission, TAmbit> SuperAdminProvider { get; private set; }

        public virtual TUserDto AuthenticateUser(string login, string password, bool windowsAuthentication = false, bool setUserIntoPrincipal = true)
        {
            // An empty or null login fails at once, before any lookup.
            if (string.IsNullOrEmpty(login)) return null;
            TUser user;
            bool isSuperAdmin = false;
            if (windowsAuthentication)
            {
                // Windows sign-in only checks that the login names the account running the
                // process; the password is not used on this path.
                user = IsCurrentWindowsAccount(login) ? FindUser(login) : null;
            }
            else
            {
                // One hash of password and login serves both the super administrator check and the
                // comparison with the stored HashedPassword.
                string hash = AuthenticationUtils.CalculateHash(password, login);
                user = SuperAdminProvider != null ? SuperAdminProvider.AuthenticateUser(login, hash) : null;
                isSuperAdmin = user != null;
                if (user == null)
                {
                    user = FindUser(login);
                    // A known login with a wrong password ends as null, the same as an unknown
                    // login.
                    if (user != null && user.HashedPassword != hash) user = null;
                }
            }
            if (user == null) return null;

            TUserDto dto = user.ProjectedAs<TUserDto>();
            // With setUserIntoPrincipal false, the caller gets the DTO and the thread's principal
            // is left unchanged.
            if (setUserIntoPrincipal) SetPrincipal(user, dto, isSuperAdmin);
            return dto;
        }

        public virtual bool IsSuperAdmin(string login, string password)
        {
            return SuperAdminProvider != null && SuperAdminProvider.IsSuperAdmin(login, AuthenticationUtils.CalculateHash(password, login));
        }

        public virtual bool CurrentUserIsSuperAdmin()
        {
            UserIdentity identity = CurrentIdentity();
            return identity != null && identity.IsSuperAdmin;
        }

        public virtual TUserDto GetCurrentUser()
        {
            UserIdentity identity = CurrentIdentity();
            // Null when nobody has signed in on this thread, and after Logout, whose generic
            // principal is not this provider's principal type.
            return identity != null ? identity.User as TUserDto : null;
        }

        public virtual void Logout()
        {
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
        }

        /// <summary>
        /// The version of the assembly that serves the users (the application's own).
        /// </summary>
        public virtual string GetVersionService()
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        public virtual void RefreshCurrentUserIntoIdentity()
        {
            UserIdentity identity = CurrentIdentity();
            // The super administrator's identity is left as it is. For anyone else the user is
            // reloaded by id and the principal is rebuilt, and nothing changes if the user no
            // longer exists.
            if (identity == null || identity.IsSuperAdmin) return;
            TUser user = RepositoryFactory.GetById<TUser>(identity.UserId);
            if (user == null) return;
            SetPrincipal(user, user.ProjectedAs<TUserDto>(), false);
        }

        /// <summary>
        /// Puts the user into the thread's principal: the identifiers of its role's and its own
        /// permissions, and the companies it may open (every one unless its role applies ambit
        /// security, else those of its permissions).
        /// </summary>
        protected virtual void SetPrincipal(TUser user, TUserDto dto, bool isSuperAdmin)
        {
            // The role's permissions come first, then the user's own. Duplicates are kept, and
            // ToList makes both later queries read one fixed list.
            IEnumerable<TPermission> granted = (user.Role != null && user.Role.Permissions != null ? user.Role.Permissions : Enumerable.Empty<TPermission>())
                .Concat(user.Permissions ?? Enumerable.Empty<TPermission>()).ToList();
            // Ambits stay null, meaning every company, when there is no role or the role has no
            // ambit security. Otherwise, permissions with ambits 3, 5 and 3 give [3, 5], and
            // ambits that are not entities are dropped.
            IEnumerable<int> ambits = null;
            if (user.Role != null && user.Role.AmbitSecurity)
                ambits = granted.Select(p => p.Ambit as Entity).Where(a => a != null).Select(a => a.Id).Distinct().ToList();
            var identity = new UserIdentity(user.UserName, user.Id, dto, isSuperAdmin);
            // Permissions without an identifier are left out of the principal's list.
            Thread.CurrentPrincipal = new Principal<TPermission, TAmbit, TPermissionDto, TAmbitDto, TRoleDto>(
                identity, granted.Select(p => p.Identifier).Where(i => i != null), ambits);
        }

        private TUser FindUser(string login)
        {
            // Returns the first user with that exact UserName, or null when there is none, which
            // AuthenticateUser treats as a failed sign-in.
            return RepositoryFactory.GetAll<TUser>().FirstOrDefault(u => u.UserName == login);
        }

        private static bool IsCurrentWindowsAccount(string login)
        {
            return string.Equals(login, Environment.UserName, StringComparison.OrdinalIgnoreCase)
                   || string.Equals(login, Environment.UserDomainName + "\\" + Environment.UserName, StringComparison.OrdinalIgnoreCase);
        }

        private static UserIdentity CurrentIdentity()
        {
            var principal = Thread.CurrentPrincipal as Principal<TPermission, TAmbit, TPermissionDto, TAmbitDto, TRoleDto>;
            return principal != null ? principal.Identity : null;
        }
    }
}
