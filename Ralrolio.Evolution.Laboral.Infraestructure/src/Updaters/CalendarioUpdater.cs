/*
 * Reads calendars from the CSV stream that the base CsvUpdater supplies, building each row with
 * CustomMappings bound to the same context. It adds only calendars whose year and code pair is not
 * already stored, then writes all additions in a single SaveChanges call.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using Ralrolio.Core.Infraestructure.Data.Populaters;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities;
    using EntityFramework.Utilities.Seeder;
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Linq.Expressions;

    internal class CalendarioUpdater : CsvUpdater<Calendario>
    {
        /// <summary>
        /// Fixed moment, rebuilt with the same value on every read.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 10, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            foreach (var calendario in Seeder.GetEntitiesFromStream(GetStream(), CustomMappings(context)))
            {                
                // Matching on both Anyo and Codigo means a stored calendar is never overwritten,
                // while the same code for a different year is still added as a new row.
                if (context.Set<Calendario>().Where(c => c.Anyo == calendario.Anyo && c.Codigo == calendario.Codigo).FirstOrDefault() == null)
                {
                    context.Set<Calendario>().AddOrUpdate(calendario);
                }
            }
            // Any save failure is raised to the caller, so a failed batch leaves no new calendars
            // and is not reported as a success.
            try
            {
                context.SaveChanges();
            }
            catch(Exception ex)
            {
                throw;
            }
        }
    
        protected override Expression<Func<Calendario, object>> Identifier
        {
            // Rows are keyed on Anyo alone, but the Update override above matches on Anyo and
            // Codigo and does not read this property.
            get { return x => x.Anyo; }
        }
    }
}
