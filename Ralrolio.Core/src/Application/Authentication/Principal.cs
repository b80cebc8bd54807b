using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using Ralrolio.Core.Application.Authorization;

namespace Ralrolio.Core.Application.Authentication
{
    /// <summary>
    /// The signed-in user as the thread's principal. Its roles are the identifiers of the
    /// permissions granted and, for each company open to the user, <see cref="AuthorizationManager.AmbitRole"/>;
    /// the super administrator holds every role.
    /// </summary>
    [Serializable]
    public class Principal<TPermission, TAmbit, TPermissionDto, TAmbitDto, TRoleDto> : IPrincipal
    {
        private readonly HashSet<string> permissions;
        private readonly HashSet<int> ambits;
        private readonly bool allAmbits;

        /// <param name="ambits">The companies open to the user; null opens every one.</param>
        public Principal(UserIdentity identity, IEnumerable<string> permissions, IEnumerable<int> ambits)
        {
            if (identity == null) throw new ArgumentNullException("identity");
            Identity = identity;
            this.permissions = new HashSet<string>(permissions ?? Enumerable.Empty<string>(), StringComparer.Ordinal);
            allAmbits = ambits == null;
            this.ambits = new HashSet<int>(ambits ?? Enumerable.Empty<int>());
        }

        public UserIdentity Identity { get; private set; }

        IIdentity IPrincipal.Identity
        {
            get { return Identity; }
        }

        public bool IsInRole(string role)
        {
            if (role == null) return false;
            if (Identity.IsSuperAdmin) return true;
            if (role.StartsWith(AuthorizationManager.AmbitRolePrefix, StringComparison.Ordinal))
            {
                int ambit;
                return int.TryParse(role.Substring(AuthorizationManager.AmbitRolePrefix.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out ambit)
                       && (allAmbits || ambits.Contains(ambit));
            }
            return permissions.Contains(role);
        }
    }
}
