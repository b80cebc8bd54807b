using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Core.Application.Authorization
{
    /// <summary>
    /// Authorization over the principal of the current thread, which the sign-in leaves there:
    /// each permission granted is a role named by its identifier, and each company open to the
    /// user a role named <see cref="AmbitRole"/>.
    /// </summary>
    public class AuthorizationManager : IAuthorizationManager, ILifetimeDependency
    {
        /// <summary>
        /// The role that opens a company to the user.
        /// </summary>
        public static string AmbitRole(int empresaId)
        {
            return AmbitRolePrefix + empresaId.ToString(CultureInfo.InvariantCulture);
        }

        internal const string AmbitRolePrefix = "Ambit:";

        public bool HasPermission(string permission)
        {
            IPrincipal principal = Thread.CurrentPrincipal;
            return principal != null && principal.IsInRole(permission);
        }

        public IList<int> EmpresasWithoutAccess(IList<int> empresasId)
        {
            IPrincipal principal = Thread.CurrentPrincipal;
            return (empresasId ?? new List<int>()).Where(id => principal == null || !principal.IsInRole(AmbitRole(id))).ToList();
        }

        public IList<string> EmpresasWithoutAccessByNifCif(Dictionary<int, string> empresasNifCif)
        {
            IList<int> without = EmpresasWithoutAccess((empresasNifCif ?? new Dictionary<int, string>()).Keys.ToList());
            return without.Select(id => empresasNifCif[id]).ToList();
        }
    }
}
