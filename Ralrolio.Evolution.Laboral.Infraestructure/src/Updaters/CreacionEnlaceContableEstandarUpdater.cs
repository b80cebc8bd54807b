/*
 * Supplies this updater's last-update timestamp as a fixed value.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public partial class CreacionEnlaceContableEstandarUpdater : IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get
            {
                // Built fresh on each read, with no time zone kind set.
                return new DateTime(2025, 12, 2, 10, 0, 0);
            }
        }
    }
}
