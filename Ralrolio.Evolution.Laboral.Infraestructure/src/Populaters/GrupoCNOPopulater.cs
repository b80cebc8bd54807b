/*
 * Rebuilds the CNO master data by emptying the CodigoCNO, GrupoCNO and ClasificacionCNO tables and
 * reseeding GrupoCNO from CSV. It then inserts one ClasificacionCNO and attaches it to every group
 * left without a classification.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using EntityFramework.Utilities;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    public class GrupoCNOPopulater : CsvPopulater<GrupoCNO>
    {
        public override void Populate<TContext>(TContext context)
        {
            // Where(x => true) matches every row, so each batch delete empties its whole table.
            EFBatchOperation.For(context, context.Set<CodigoCNO>())
                .Where(x => true)
                .Delete();
            EFBatchOperation.For(context, context.Set<GrupoCNO>())
                .Where(x => true)
                .Delete();
            EFBatchOperation.For(context, context.Set<ClasificacionCNO>())
                .Where(x => true)
                .Delete();

            base.Populate(context);

            EFBatchOperation.For(context, context.Set<ClasificacionCNO>())
                .InsertAll(new List<ClasificacionCNO>() { CodigoCNOFactory.CreateClasificacionCNO(2011, 1) });
            // The save comes before the query below, so First() reads stored rows.
            context.SaveChanges();

            // First() throws if the table is empty, and it returns whichever ClasificacionCNO the
            // database yields first.
            var master = context.Set<ClasificacionCNO>().First();

            // In one batch update, groups with no classification or with a non-positive
            // classification Id are pointed at master.Id.
            EFBatchOperation.For(context, context.Set<GrupoCNO>())
                .Where(x => x.ClasificacionCNO == null || x.ClasificacionCNO.Id <= 0)
                .Update(cno => cno.ClasificacionCNO.Id, cno => master.Id);

            context.SaveChanges();
        }
    }
}
