/*
 * Loads SubClavePercepcionIrpf rows from the updater's CSV stream and upserts them into the
 * database. The CodigoClave column is resolved to a ClavePercepcionIrpf entity during parsing.
 * Each parsed row is matched to a stored row by Codigo, TrabajadorNoResidente and
 * ClavePercepcionIrpf. A stored match is passed to AddOrUpdate after the replicator has run, and a
 * row with no match is added as given.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class SubClavePercepcionIrpfUpdater : CsvUpdater<SubClavePercepcionIrpf>
    {
        /// <summary>
        /// Establece el último cambio en el fichero
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2024, 3, 11, 10, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            // Passes CustomMappings so the CodigoClave column becomes an entity reference instead
            // of a plain value.
            var subclaves = Seeder.GetEntitiesFromStream<SubClavePercepcionIrpf>(GetStream(), CustomMappings(context));

            foreach(var subclave in subclaves)
            {
                // The whole table is reloaded into memory for every CSV row, then filtered by the
                // three key values.
                var subclaveBd = context.Set<SubClavePercepcionIrpf>().ToList().Where(c => c.Codigo == subclave.Codigo && c.TrabajadorNoResidente == subclave.TrabajadorNoResidente && c.ClavePercepcionIrpf == subclave.ClavePercepcionIrpf).FirstOrDefault();
                if (subclaveBd == null)
                {
                    context.Set<SubClavePercepcionIrpf>().AddOrUpdate(subclave);
                }
                else
                {
                    // The parsed entity first takes the stored Id. The stored entity, not the
                    // parsed one, is then handed to AddOrUpdate.
                    subclave.SetId(subclaveBd.Id);
                    DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<SubClavePercepcionIrpf, SubClavePercepcionIrpf>(subclaveBd, subclave, false);
                    context.Set<SubClavePercepcionIrpf>().AddOrUpdate(subclaveBd);
                }
            }

            try
            {
                // Any exception from SaveChanges is caught and discarded, so Update returns
                // normally even when nothing was saved.
                context.SaveChanges();

            }
            catch (Exception)
            {

            }
        }

        public override CsvColumnMapping<SubClavePercepcionIrpf>[] CustomMappings<TContext>(TContext context)
        {
            var mappings = new[]
            {
                new CsvColumnMapping<SubClavePercepcionIrpf>("CodigoClave", (subclave, o) => subclave.ClavePercepcionIrpf = AssignClave(o, subclave, context)),
            };

            return mappings;
        }

        /// <summary>
        /// Finds the parent key by code and by the subclave's TrabajadorNoResidente value at the
        /// time the mapping runs. It returns null when no key matches.
        /// </summary>
        private ClavePercepcionIrpf AssignClave<TContext>(object o, SubClavePercepcionIrpf subclave, TContext context) where TContext:DbContext
        {
            var codigoClave = o.ToString();
            return context.Set<ClavePercepcionIrpf>().FirstOrDefault(x => x.Codigo == codigoClave && x.TrabajadorNoResidente == subclave.TrabajadorNoResidente);
        }

        /// <summary>
        /// Update above matches rows on its own three-value key and does not read this expression.
        /// </summary>
        protected override Expression<Func<SubClavePercepcionIrpf, object>> Identifier => x => x.Descripcion;
    }
}
