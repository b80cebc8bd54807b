/*
 * A generic role entity with a name, a description, an ambit security flag and a permission list,
 * all set through fluent methods that return the same instance. AddPermission fills the list, and
 * DemandPermission checks for a permission by its identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace Ralrolio.Core.Domain.Entities.Security
{
    /// <summary>
    /// A named set of permissions given to users.
    /// </summary>
    [Serializable]
    public class UserRole<TPermission, TAmbit> : Entity
        where TPermission : Permission<TAmbit>
        where TAmbit : class
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// When false the role's permissions hold in every ambit.
        /// </summary>
        public bool AmbitSecurity { get; set; }

        /// <summary>
        /// May be null until the first AddPermission call.
        /// </summary>
        public virtual IList<TPermission> Permissions { get; set; }

        public UserRole<TPermission, TAmbit> WithName(string name)
        {
            Name = name;
            return this;
        }

        public UserRole<TPermission, TAmbit> WithDescription(string description)
        {
            Description = description;
            return this;
        }

        public UserRole<TPermission, TAmbit> AppliesAmbitSecurity(bool applies)
        {
            AmbitSecurity = applies;
            return this;
        }

        public UserRole<TPermission, TAmbit> AddPermission(TPermission permission)
        {
            if (permission == null) throw new ArgumentNullException("permission");
            // The list is created on first use, and adding the same permission twice keeps both
            // entries.
            if (Permissions == null) Permissions = new List<TPermission>();
            Permissions.Add(permission);
            return this;
        }

        /// <summary>
        /// Throws <see cref="SecurityException"/> unless the role holds a permission with the
        /// same identifier.
        /// </summary>
        public UserRole<TPermission, TAmbit> DemandPermission(TPermission permission)
        {
            if (permission == null) throw new ArgumentNullException("permission");
            // Only the identifier is compared, not the ambit, so a role holding identifier B
            // passes a demand for B bound to any ambit. A null list always throws.
            if (Permissions == null || !Permissions.Any(p => p.Identifier == permission.Identifier))
                throw new SecurityException(string.Format("Role {0} lacks permission {1}", Name, permission.Identifier));
            return this;
        }
    }
}
