/*
 * ClavePercepcionIrpf rows are read from the CSV stream supplied by the CsvUpdater base and
 * matched to stored rows by Codigo. Unknown codes are added as new rows. For known codes the CSV
 * values are merged into the stored row, which is then written back. Everything is saved once at
 * the end.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Clases IRPF ANEXO 6
    /// </summary>
    class ClavePercepcionIrpfUpdater : CsvUpdater<ClavePercepcionIrpf>
    {
        public DateTime UltimaActualizacion => new DateTime(2023, 12, 10, 10, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            var _entities = EntityFramework.Utilities.Seeder.Seeder.GetEntitiesFromStream<ClavePercepcionIrpf>(GetStream(), CustomMappings(context));
            foreach (ClavePercepcionIrpf _entity in _entities)
            {
                // Each CSV row triggers its own database lookup by Codigo, and FirstOrDefault
                // takes the first stored row if a code repeats.
                var _entityDb = context.Set<ClavePercepcionIrpf>().Where(c => c.Codigo == _entity.Codigo).FirstOrDefault();
                if (_entityDb == null)
                {
                    context.Set<ClavePercepcionIrpf>().AddOrUpdate(_entity);
                }
                else
                {
                    // The stored Id is copied onto the CSV entity so that both objects refer to
                    // the same row before their values are merged.
                    _entity.SetId(_entityDb.Id);

                    // Unlike ConceptoCRAUpdater, this passes overwriteNonEmptyValue false. The
                    // stored, tracked instance is the one handed to AddOrUpdate next.
                    Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(_entityDb, _entity, overwriteNonEmptyValue: false);

                    context.Set<ClavePercepcionIrpf>().AddOrUpdate(_entityDb);
                }
            }

            // Any exception from SaveChanges is caught and discarded, so Update returns normally
            // whether or not the rows were stored.
            try
            {
                context.SaveChanges();
            }
            catch (Exception)
            {
            }
        }

        protected override Expression<Func<ClavePercepcionIrpf, object>> Identifier => x => x.Codigo;
    }
}
