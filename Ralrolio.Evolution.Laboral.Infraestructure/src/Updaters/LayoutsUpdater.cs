/*
 * Removes every Layout flagged IsDefault and exposes a fixed UltimaActualizacion timestamp.
 */
using Ralrolio.Core.Domain.Entities.SaveLayouts;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class LayoutsUpdater:IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2023, 2, 9, 11, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // RemoveRange only marks the rows as deleted; SaveChanges is not called here.
            context.Set<Layout>().RemoveRange(context.Set<Layout>().Where(x=>x.IsDefault==true));
        }



    }
}
