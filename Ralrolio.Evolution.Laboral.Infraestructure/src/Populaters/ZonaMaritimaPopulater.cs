/*
 * Reads ZonaMaritima entities from the CSV stream, adds only those whose Codigo is not yet stored,
 * then saves. Custom mappings turn the ZonasPesca and Modalidad cells into ZonaPesca and
 * ModalidadPesca entities. They look these up through two DbSet properties that
 * PopulateWithAssociateObject fills before reading the stream, so the assign helpers depend on
 * that call order.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class ZonaMaritimaPopulater : CsvPopulater<ZonaMaritima>
    {
        /// <summary>
        /// Null until PopulateWithAssociateObject assigns it; AssignZonasPesca filters it by
        /// Codigo.
        /// </summary>
        private DbSet<ZonaPesca> ZonasPesca { get; set; }
        private DbSet<ModalidadPesca> ModalidadesPesca { get; set; }

        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            // These assignments must come before GetEntitiesFromStream, because its mappings query
            // both sets while parsing each row.
            this.ZonasPesca = context.Set<ZonaPesca>();
            this.ModalidadesPesca = context.Set<ModalidadPesca>();

            var entities = Seeder.GetEntitiesFromStream<ZonaMaritima>(this.GetStream(), this.CustomMappings(context));
            foreach (var item in entities)
            {
                // Zones whose Codigo is already stored are skipped rather than updated, so a rerun
                // leaves existing rows and their associations unchanged.
                var maritimaInStore = context.Set<ZonaMaritima>().Where(f => f.Codigo == item.Codigo).FirstOrDefault();
                if (maritimaInStore == null)
                {
                    context.Set<ZonaMaritima>().AddOrUpdate(item);
                }
            }

            try
            {
                // Any exception from saving is passed on, so a failed save is signalled
                // to the caller.
                context.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override CsvColumnMapping<ZonaMaritima>[] CustomMappings<TContext>(TContext context)
        {
            // Both helpers change the entity they are given in place and return it.
            return new[]
                       {
                           new CsvColumnMapping<ZonaMaritima>
                               (
                                   "ZonasPesca",
                                   (zonaMaritima, o) => { zonaMaritima = this.AssignZonasPesca(zonaMaritima, o, context); }
                               ),

                           new CsvColumnMapping<ZonaMaritima>
                               (
                                   "Modalidad",
                                   (zonaMaritima, o) => { zonaMaritima = this.AssignModalidad(zonaMaritima, o, context); }
                               ),
                       };
        }

        private ZonaMaritima AssignZonasPesca<TContext>(ZonaMaritima zonaMaritima, object o, TContext context)
            where TContext : DbContext
        {
            // The cell holds dash-separated codes. For example, "01-03" yields "01" and "03", and
            // each is looked up in ZonasPesca.
            var codes = o.ToString().Split('-');

            // The list is created when absent so that the Add below does not hit null.
            if (zonaMaritima.ZonasPesca == null)
            {
                zonaMaritima.ZonasPesca = new List<ZonaPesca>();
            }

            foreach (var codigo in codes)
            {
                var zonaPesca = ZonasPesca.Where(x => x.Codigo == codigo).FirstOrDefault();

                // Codes with no matching ZonaPesca are skipped without error.
                if (zonaPesca != null)
                {
                    zonaMaritima.ZonasPesca.Add(zonaPesca);
                }
            }

            return zonaMaritima;
        }

        private ZonaMaritima AssignModalidad<TContext>(ZonaMaritima zonaMaritima, object o, TContext context)
            where TContext : DbContext
        {
            // A null or empty cell leaves ModalidadPesca untouched, while a non-empty code with no
            // match sets it to null.
            var modalidad = o != null ? o.ToString() : string.Empty;
            if (!string.IsNullOrEmpty(modalidad))
            {
                zonaMaritima.ModalidadPesca = this.ModalidadesPesca.Where(x => x.Codigo == modalidad).FirstOrDefault();
            }

            return zonaMaritima;
        }
    }
}
