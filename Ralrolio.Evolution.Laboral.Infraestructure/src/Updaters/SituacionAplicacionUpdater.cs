/*
 * Loads SituacionAplicacion rows from the CSV stream supplied by the CsvUpdater base and merges
 * them by Codigo. New codes are added. For a code already present, the incoming entity takes the
 * stored Id and the stored row receives its property values before AddOrUpdate. A start message is
 * published before reading, and the finally block blanks it whether or not saving succeeds.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class SituacionAplicacionUpdater : CsvUpdater<SituacionAplicacion>
    {
        #region Propiedades
        /// <summary>
        /// Returns the same fixed timestamp on every call; nothing in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2022, 03, 10, 10, 00, 00); //Modificado 10/03/22. Tercer corrimiento
            }

        }
        #endregion

        #region CsvUpdater

        public override void Update<TContext>(TContext context)
        {
            PublisherInicioViewMessage.Send("Actualizando situaciones de aplicación de bonificaciones...");

            var setSituaciones = context.Set<SituacionAplicacion>();

            // Rows are parsed with mappings built from the context before any lookup is made.
            var entities = Seeder.GetEntitiesFromStream<SituacionAplicacion>(GetStream(), CustomMappings(context));

            foreach (var entity in entities)
            {
                // Runs one query per CSV row against the store; rows added in earlier iterations
                // are not yet saved and so are not found.
                var bbdd = setSituaciones.Where(c => c.Codigo == entity.Codigo).FirstOrDefault<SituacionAplicacion>();
                if (bbdd == null)
                {
                    setSituaciones.AddOrUpdate(entity);
                }
                else
                {
                    // The Id must be set before AddOrUpdate, which matches on the primary key
                    // here; without it the existing code would be inserted again.
                    entity.SetId(bbdd.Id);
                    bbdd.CopyPropertyValuesFromDto<SituacionAplicacion, SituacionAplicacion>(entity, true);
                    // actualizo la entidad
                    setSituaciones.AddOrUpdate(entity);
                }
            }

            try
            {
                // One save for the whole batch; an exception is caught and not rethrown, so the
                // caller sees no failure.
                context.SaveChanges();
            }
            catch (Exception)
            { }
            finally
            {
                PublisherInicioViewMessage.Send(string.Empty);
            }
        }

        protected override Expression<Func<SituacionAplicacion, object>> Identifier
        {
            get
            {
                // Codigo is the natural key, the same one Update compares.
                return x => x.Codigo;
            }
        }


        #endregion
    }
}
