/*
 * CRA concepts are loaded from the CSV stream and upserted by Codigo while a progress message is
 * shown. When a code already exists, the CSV entity takes the stored Id, the values are copied
 * with overwriting allowed, and the CSV instance itself is passed to AddOrUpdate. The changes are
 * saved once, and the progress message is cleared in a finally block.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Conceptos CRA
    /// </summary>
    class ConceptoCRAUpdater : CsvUpdater<ConceptoCRA>
    {
        public DateTime UltimaActualizacion => new DateTime(2023, 1, 11, 10, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            PublisherInicioViewMessage.Send("Actualizando conceptos CRA...");

            DbSet<ConceptoCRA> _entities = context.Set<ConceptoCRA>();
            foreach (ConceptoCRA _entity in Seeder.GetEntitiesFromStream<ConceptoCRA>(GetStream(), CustomMappings(context)))
            {
                ConceptoCRA _entityDb = _entities.Where(x => x.Codigo == _entity.Codigo).FirstOrDefault();
                if (_entityDb != null)
                {
                    _entity.SetId(_entityDb.Id);
                    // This passes overwriteNonEmptyValue true. Reassigning _entityDb on the next
                    // line means AddOrUpdate receives the CSV object carrying the existing Id, not
                    // the instance loaded from the database.
                    DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(_entityDb, _entity, overwriteNonEmptyValue: true);
                    _entityDb = _entity;

                    _entities.AddOrUpdate(_entityDb);
                }
                else
                {
                    _entities.AddOrUpdate(_entity);
                }
            }

            // Exceptions from SaveChanges are swallowed, so the caller cannot tell whether the
            // upsert was stored.
            try
            {
                context.SaveChanges();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Sending an empty string clears the progress text shown at the start; because
                // this runs in finally, it happens whether the save succeeds or throws.
                PublisherInicioViewMessage.Send(string.Empty);
            }
        }

        protected override Expression<Func<ConceptoCRA, object>> Identifier => x => x.Codigo;
    }
}
