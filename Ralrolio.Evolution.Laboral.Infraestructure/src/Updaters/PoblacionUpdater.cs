/*
 * Adds the town with code 01130 (Murgía) under province 01 if it does not exist yet. It saves only
 * when it adds the town, so later runs change nothing.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application;
using System.Linq;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class PoblacionUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 04, 09, 09, 0, 0); 
		/// <summary>
		/// This field is reassigned from the context on each run of AddPoblacion.
		/// </summary>
		DbSet<Poblacion> poblacionDbSet;

        public void Update<TContext>(TContext context)
          where TContext : DbContext
        {
            AddPoblacion(context);
        }

        private void AddPoblacion<TContext>(TContext context)
            where TContext : DbContext
        {
            bool refresh = false;

            poblacionDbSet = context.Set<Poblacion>();

            Poblacion poblacionOld = poblacionDbSet.Where(p => p.Codigo == "01130").FirstOrDefault();
            if (poblacionOld == null)
            {
                Poblacion poblacion = PoblacionFactory.CreatePoblacion();
                poblacion.Codigo = "01130";
                // If no province with code 01 exists, the town is added with a null Provincia.
                poblacion.Provincia = context.Set<Provincia>().Where(p => p.Codigo == "01").FirstOrDefault();
                poblacion.Nombre = "Murgía";
                poblacionDbSet.Add(poblacion);
                refresh = true;
            }

            // The refresh flag is set only when the town was added, so SaveChanges is skipped when
            // it already exists.
            if (refresh)
                context.SaveChanges();
        }
    }
}
