/*
 * Sets each Sueldo's BCCSinPPE to the sum of the positive BCCSinPPE values of its Tramo rows, then
 * saves.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class PlanPensionUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 2, 27, 13, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Only tramos with a positive value are loaded. They are grouped by the Sueldo entity,
            // and the context returns one instance per stored row, so each group holds one
            // salary's tramos.
            var tramos1 = context.Set<Domain.Entities.Tramos.Tramo>().Where(x => x.BCCSinPPE.HasValue && x.BCCSinPPE.Value > 0).ToList().GroupBy(x => x.Sueldo).ToDictionary(x => x.Key, x => x.ToList());


            foreach (var tramo in tramos1)
            {
                // This assigns the total rather than adding to it, so running it again gives the
                // same result. For example, tramos of 100 and 50 give 150. A Sueldo with no
                // positive tramo is not changed.
                tramo.Key.BCCSinPPE = tramo.Value.Sum(x => x.BCCSinPPE.HasValue && x.BCCSinPPE.Value > 0 ? x.BCCSinPPE.Value : 0);
            }

            context.SaveChanges();
        }
    }
}
