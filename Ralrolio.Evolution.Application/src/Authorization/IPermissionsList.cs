/*
 * Exposes a list of permission entities through a property that has no setter.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Application.Authorization
{
    public interface IPermissionsList
    {
        IList<RalrolioPermission> Permissions { get; }
    }
}
