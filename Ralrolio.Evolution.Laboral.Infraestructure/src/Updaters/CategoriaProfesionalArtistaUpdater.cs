/*
 * Loads CategoriaProfesionalArtista rows from a CSV stream, inserts those whose Codigo is not yet
 * stored, saves, and then assigns groups in bulk. After the save, group "I" is applied to
 * ungrouped categories whose Codigo starts with "60", and group "II" to those starting with "61".
 * The save has to come first so that the newly inserted rows exist when the batch updates filter
 * the table.
 */
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Used to Update Catalogo of CategoriaProfesionalArtista.
    /// </summary>
    internal class CategoriaProfesionalArtistaUpdater : CsvUpdater<CategoriaProfesionalArtista>
    {
        #region Properties

        public DateTime UltimaActualizacion => new DateTime(2022, 5, 18, 11, 0, 0);

        #endregion Properties

        #region Methods

        public override void Update<TContext>(TContext context)
        {
            var entities = Seeder.GetEntitiesFromStream<CategoriaProfesionalArtista>(GetStream(), CustomMappings(context));

            foreach (var item in entities)
            {
                // Rows whose Codigo is already stored are skipped, so AddOrUpdate only ever adds
                // here and existing catalogue entries are not overwritten.
                if (context.Set<CategoriaProfesionalArtista>().Where(f => f.Codigo == item.Codigo).FirstOrDefault() == null)
                {
                    context.Set<CategoriaProfesionalArtista>().AddOrUpdate(item);
                }
            }

            // Any failure while saving or assigning groups is passed on to the caller.
            try
            {
                context.SaveChanges();

                // The group list is materialized before the loop, so the group query is no longer
                // open while each batch update runs; groups with other codes are ignored.
                foreach (var grupo in context.Set<GrupoCategoriaProfesionalArtista>().ToList())
                {
                    if (grupo.Codigo == "I")
                    {
                        // Example: an ungrouped category with Codigo "6012" receives the Id of
                        // group "I" and "6105" receives group "II". Rows that already have a
                        // positive group Id keep it.
                        EFBatchOperation
                            .For<TContext, CategoriaProfesionalArtista>(context, context.Set<CategoriaProfesionalArtista>())
                            .Where(x => (x.GrupoCategoriaProfesionalArtista == null || x.GrupoCategoriaProfesionalArtista.Id <= 0) && x.Codigo.Substring(0, 2) == "60")
                            .Update(y => y.GrupoCategoriaProfesionalArtista.Id, y => grupo.Id);
                    }
                    else if (grupo.Codigo == "II")
                    {
                        EFBatchOperation
                            .For<TContext, CategoriaProfesionalArtista>(context, context.Set<CategoriaProfesionalArtista>())
                            .Where(x => (x.GrupoCategoriaProfesionalArtista == null || x.GrupoCategoriaProfesionalArtista.Id <= 0) && x.Codigo.Substring(0, 2) == "61")
                            .Update(y => y.GrupoCategoriaProfesionalArtista.Id, y => grupo.Id);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Methods

        #region Overrides

        /// <summary>
        /// Codigo is the identifying column for the base updater, the same field the insert check
        /// above compares.
        /// </summary>
        protected override Expression<Func<CategoriaProfesionalArtista, object>> Identifier => x => x.Codigo;

        #endregion Overrides
    }
}
