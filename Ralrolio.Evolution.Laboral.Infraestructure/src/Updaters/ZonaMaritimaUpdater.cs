using System;
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Adds the maritime zones of the CSV file whose code is not stored yet.
    /// </summary>
    internal class ZonaMaritimaUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 12, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            new ZonaMaritimaPopulater().PopulateWithAssociateObject(context);
        }
    }
}
