/*
 * Keeps one process-wide super administrator user and tells whether a login and password pair
 * matches it. The user is built lazily on the first IsSuperAdmin call, from two application
 * settings, with a fixed fallback for each setting that is missing. It is then kept in a static
 * property that every instance shares. AuthenticateUser goes through IsSuperAdmin, so both paths
 * see the same cached user.
 */
using System.Configuration;
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Authorization;

namespace Ralrolio.Evolution.Application.Authorization
{
    /// <summary>
    /// Holds the one built-in super administrator and checks sign-in credentials against it. Its
    /// user name and password hash are the settings SuperAdminUserName and SuperAdminHashedPassword,
    /// when the configuration gives them.
    /// </summary>
    public class SuperAdminProvider : IRalrolioSuperAdminProvider
    {
        /// <summary>
        /// Static, so the user is built once per process and later changes to the settings are not
        /// read again.
        /// </summary>
        private static RalrolioUser SuperAdminUser { get; set; }


        public bool IsSuperAdmin(string login, string hashedPassword)
        {
            // Must run before the comparison, because the property stays null until the first
            // call.
            InitSuperAdminUser();
            return SuperAdminUser.UserName == login && SuperAdminUser.HashedPassword == hashedPassword;
        }

        public RalrolioUser AuthenticateUser(string login, string password)
        {
            // Returns the cached shared instance itself when the pair matches, and null otherwise.
            return IsSuperAdmin(login, password) ? SuperAdminUser : null;
        }

        private static void InitSuperAdminUser()
        {
            if (SuperAdminUser != null)
            {
                return;
            }

            SuperAdminUser = RalrolioUserFactory
                .CreateUser()
                .WithTema("DXStyle")
                .WithIdioma("es-ES")
                .WithMail("superadmin@mail.com")
                .WithHashedPassword(ConfigurationManager.AppSettings["SuperAdminHashedPassword"] ?? "SUPERADMIN_PASSWORD_HASH")
                .WithName("Admin")
                .WithSurname("User")
                .WithUserName(ConfigurationManager.AppSettings["SuperAdminUserName"] ?? "user01");


            // The admin flag and the SuperAdmin role are set after the builder chain, so the
            // cached user carries both by the time IsSuperAdmin compares against it.
            SuperAdminUser.IsAdmin = true;
            SuperAdminUser.AssignRole(RalrolioRoleFactory
                .CreateRoleWithPermissions()
                .WithName("SuperAdmin")
                .WithDescription("SuperAdmin"));
        }
    }
}
