/*
 * Loads ColectivoIncentivado rows from the CSV stream supplied by the CsvUpdater base and merges
 * them into the context by Codigo. Codes not yet stored are added. Codes already stored take the
 * stored Id, and their values are copied onto the tracked row before AddOrUpdate. A progress
 * message is published before the work and cleared in the finally block after saving.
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
    internal class ColectivoIncentivadoUpdater : CsvUpdater<ColectivoIncentivado>
    {
        #region Propiedades
        /// <summary>
        /// Returns the same fixed timestamp on every call; nothing in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2025, 04, 15, 10, 00, 00); //Modificado 15/04/25 Primer corrimiento
            }

        }
        #endregion

        #region CsvUpdater

        public override void Update<TContext>(TContext context)
        {
            PublisherInicioViewMessage.Send("Actualizando colectivos incentivados...");

            var setColectivos = context.Set<ColectivoIncentivado>();

            // CustomMappings receives the context, so the column mappings can depend on data
            // already in the database; every CSV row is read before any lookup starts.
            var entities = Seeder.GetEntitiesFromStream<ColectivoIncentivado>(GetStream(), CustomMappings(context));

            foreach (var entity in entities)
            {
                // Runs one query per CSV row against the store, so entities added earlier in this
                // loop but not yet saved are not found; a Codigo repeated in the CSV is added
                // twice.
                var bbdd = setColectivos.Where(c => c.Codigo == entity.Codigo).FirstOrDefault<ColectivoIncentivado>();
                if (bbdd == null)
                {
                    setColectivos.AddOrUpdate(entity);
                }
                else
                {
                    // The stored key goes onto the incoming entity first, so AddOrUpdate, which
                    // matches on the primary key here, targets the existing row instead of
                    // inserting.
                    entity.SetId(bbdd.Id);
                    bbdd.CopyPropertyValuesFromDto<ColectivoIncentivado, ColectivoIncentivado>(entity, true);
                    // actualizo la entidad
                    setColectivos.AddOrUpdate(entity);
                }
            }

            try
            {
                // Everything is saved once for all rows; an exception here is caught and not
                // rethrown, and the finally still clears the message.
                context.SaveChanges();
            }
            catch (Exception)
            { }
            finally
            {
                PublisherInicioViewMessage.Send(string.Empty);
            }
        }

        protected override Expression<Func<ColectivoIncentivado, object>> Identifier
        {
            get
            {
                // The Codigo key matches the lookup that Update uses to tell new rows from
                // existing ones.
                return x => x.Codigo;
            }
        }


        #endregion
    }
}
