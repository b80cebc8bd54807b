/*
 * A generic security user entity that holds the login, names, password hash, one role and the
 * user's own permissions. Its fluent setters return the same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Core.Domain.Entities.Security
{
    /// <summary>
    /// A user with one role and its own permissions, each bound to an ambit.
    /// </summary>
    [Serializable]
    public class User<TRole, TPermission, TAmbit> : Entity, IUser
        where TRole : UserRole<TPermission, TAmbit>
        where TPermission : Permission<TAmbit>
        where TAmbit : class
    {
        public string UserName { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        /// <summary>
        /// AuthenticationProvider compares this with the hash of the entered password and the
        /// login.
        /// </summary>
        public string HashedPassword { get; set; }

        /// <summary>
        /// The setter accepts null, while AssignRole refuses it with an ArgumentNullException.
        /// </summary>
        public virtual TRole Role { get; set; }

        /// <summary>
        /// May be null; SetPrincipal treats null as having no permissions of its own.
        /// </summary>
        public virtual IList<TPermission> Permissions { get; set; }

        public void AssignRole(TRole role)
        {
            if (role == null) throw new ArgumentNullException("role");
            Role = role;
        }

        public User<TRole, TPermission, TAmbit> WithUserName(string userName)
        {
            UserName = userName;
            return this;
        }

        public User<TRole, TPermission, TAmbit> WithName(string name)
        {
            Name = name;
            return this;
        }

        public User<TRole, TPermission, TAmbit> WithSurname(string surname)
        {
            Surname = surname;
            return this;
        }

        public User<TRole, TPermission, TAmbit> WithHashedPassword(string hashedPassword)
        {
            HashedPassword = hashedPassword;
            return this;
        }
    }
}
