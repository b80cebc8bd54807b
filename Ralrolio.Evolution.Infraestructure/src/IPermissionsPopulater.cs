/*
 * Declares a contract for seeding permissions into any Entity Framework DbContext and for listing
 * the permissions to seed.
 */
using Ralrolio.Evolution.Domain.Entities.Authorization;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    public interface IPermissionsPopulater
    {
        void PopulatePermissions<TContext>(TContext context) where TContext : DbContext;
        IList<RalrolioPermission> GetPermissionsToPopulate();
    }
}
