using Ralrolio.Core.Infraestructure.Data.Context.Core;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Comunidad;
using System;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public partial class CreacionEnlaceContableEstandarUpdater : IUpdater
    {
        /// <summary>
        /// Revision stamp for this updater; the date is fixed so the setup step always reports the
        /// same revision.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2025, 12, 2, 10, 0, 0);
            }
        }
        /// <summary>
        /// Any DbContext is accepted; the standard accounting-link setup is delegated to
        /// CrearEstandar.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            this.CrearEstandar(context);
        }
    }
}
