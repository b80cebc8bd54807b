using System;
using System.Security.Principal;

namespace Ralrolio.Core.Application.Authentication
{
    /// <summary>
    /// The identity of the signed-in user: its login, its id and its DTO (<see cref="User"/>).
    /// </summary>
    [Serializable]
    public class UserIdentity : IIdentity
    {
        public UserIdentity(string name, int userId, object user, bool isSuperAdmin)
        {
            Name = name;
            UserId = userId;
            User = user;
            IsSuperAdmin = isSuperAdmin;
        }

        public string Name { get; private set; }

        public int UserId { get; private set; }

        /// <summary>
        /// The DTO of the signed-in user.
        /// </summary>
        public object User { get; private set; }

        public bool IsSuperAdmin { get; private set; }

        public string AuthenticationType
        {
            get { return "Ralrolio"; }
        }

        public bool IsAuthenticated
        {
            get { return User != null; }
        }
    }
}
