using System.Collections.Generic;

namespace Ralrolio.Core.Application.Authorization.Interfaces
{
    /// <summary>
    /// What the current user may do: the permissions granted and the companies (ambits) open to
    /// the user.
    /// </summary>
    public interface IAuthorizationManager
    {
        bool HasPermission(string permission);

        /// <summary>
        /// The companies of the list the current user may not access.
        /// </summary>
        IList<int> EmpresasWithoutAccess(IList<int> empresasId);

        /// <summary>
        /// The tax ids of the companies of the list (id to tax id) the current user may not access.
        /// </summary>
        IList<string> EmpresasWithoutAccessByNifCif(Dictionary<int, string> empresasNifCif);
    }
}
