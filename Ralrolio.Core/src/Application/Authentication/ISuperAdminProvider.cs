using Ralrolio.Core.Domain.Entities.Security;

namespace Ralrolio.Core.Application.Authentication
{
    /// <summary>
    /// The built-in super administrator, who is not stored with the other users.
    /// </summary>
    public interface ISuperAdminProvider<TUser, TRole, TPermission, TAmbit>
        where TUser : User<TRole, TPermission, TAmbit>
        where TRole : UserRole<TPermission, TAmbit>
        where TPermission : Permission<TAmbit>
        where TAmbit : class
    {
        /// <summary>
        /// True when the login and the hashed password are the super administrator's.
        /// </summary>
        bool IsSuperAdmin(string login, string hashedPassword);

        /// <summary>
        /// The super administrator when the login and hashed password are its, else null.
        /// </summary>
        TUser AuthenticateUser(string login, string password);
    }
}
