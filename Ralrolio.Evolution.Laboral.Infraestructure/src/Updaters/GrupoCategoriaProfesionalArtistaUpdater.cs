/*
 * Inserts GrupoCategoriaProfesionalArtista rows read from the CSV stream of the CsvUpdater base,
 * but only those whose Codigo is not already in the database. Existing rows are never modified,
 * unlike the merge done by the other CSV updaters. No progress message is published, and a failure
 * while saving is caught without being rethrown.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class GrupoCategoriaProfesionalArtistaUpdater : CsvUpdater<GrupoCategoriaProfesionalArtista>
    {
        #region Propiedades
        /// <summary>
        /// Returns the same fixed timestamp on every call; nothing in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2022, 05, 18, 10, 00, 00); //Modificado 18/05/22. Cuarto corrimiento
            }

        }
        #endregion

        #region CsvUpdater

        public override void Update<TContext>(TContext context)
        {
            var entities = Seeder.GetEntitiesFromStream<GrupoCategoriaProfesionalArtista>(GetStream(), CustomMappings(context));

            foreach (var entity in entities)
            {
                // The existence check queries the store, so unsaved additions from earlier
                // iterations are not seen, and a Codigo repeated in the CSV is added more than
                // once.
                if (context.Set<GrupoCategoriaProfesionalArtista>().Where(f => f.Codigo == entity.Codigo).FirstOrDefault<GrupoCategoriaProfesionalArtista>() == null)
                    context.Set<GrupoCategoriaProfesionalArtista>().AddOrUpdate(entity);
            }

            try
            {
                // All inserts are saved together after the loop; an exception is caught and
                // discarded.
                context.SaveChanges();
            }
            catch (Exception)
            { }
        }

        protected override Expression<Func<GrupoCategoriaProfesionalArtista, object>> Identifier
        {
            get
            {
                // Codigo is the key compared in Update to decide whether a row is new.
                return x => x.Codigo;
            }
        }


        #endregion
    }
}
