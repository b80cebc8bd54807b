/*
 * Imports CNAE code lines from a CSV stream and links each one to the CodigoCNAE whose Anyo is
 * 2025. Update reads the rows through Seeder using CustomMappings, and the mapping's callback
 * AssignCodigoCNAE attaches the year's code. Each row is added only if no stored line matches it,
 * and all additions are saved in one SaveChanges call.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class LineaCodigoCNAEUpdater : CsvUpdater<LineaCodigoCNAE>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 5, 21, 12, 0, 0); 

        protected override Expression<Func<LineaCodigoCNAE, object>> Identifier => (x => x.Id);

        private CodigoCNAE CodigoCNAE { get; set; }

        public override void Update<TContext>(TContext context)
        {
            // Each item already has CodigoCnae set by the mapping, since AssignCodigoCNAE sets it
            // on the instance passed in.
            foreach (var item in Seeder.GetEntitiesFromStream<LineaCodigoCNAE>(GetStream(), CustomMappings(context))) // add custom mappings
            {
                // This requires a CodigoCNAE with Anyo 2025 to exist; when none does, CodigoCnae
                // is null at this point.
                int codigoCnaeId = item.CodigoCnae.Id;
                // A line counts as a duplicate only when both its LineaId and its code Id match
                // an existing row. The same LineaId under another year's code is still inserted.
                var itemExist = context.Set<LineaCodigoCNAE>().FirstOrDefault(f => f.LineaId == item.LineaId && f.CodigoCnae != null && f.CodigoCnae.Id == codigoCnaeId);
                if (itemExist == null)
                {
                    context.Set<LineaCodigoCNAE>().AddOrUpdate(item);
                }

            }
            try
            {
                // Inserts are committed together here, after the loop has handled every row.
                context.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override CsvColumnMapping<LineaCodigoCNAE>[] CustomMappings<TContext>(TContext context)
        {
            CsvColumnMapping<LineaCodigoCNAE>[] mappings = new CsvColumnMapping<LineaCodigoCNAE>[]
               {
                    new CsvColumnMapping<LineaCodigoCNAE>("LineaCodigoCNAE", (linea, o) =>  linea = AssignCodigoCNAE(linea, o, context)),

               };
            return mappings;
        }

        private LineaCodigoCNAE AssignCodigoCNAE<TContext>(LineaCodigoCNAE lineaCNAE, object o, TContext context)
            where TContext : DbContext
        {
            // The 2025 code is queried once per updater instance, then reused for every row and
            // any later Update call on the same instance.
            if (CodigoCNAE == null)
            {
                CodigoCNAE = context.Set<CodigoCNAE>().FirstOrDefault(x => x.Anyo == 2025);
            }

            lineaCNAE.CodigoCnae = CodigoCNAE;

            return lineaCNAE;
        }
    }
}
