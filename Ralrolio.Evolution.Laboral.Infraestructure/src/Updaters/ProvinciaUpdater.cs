/*
 * Loads provinces from the CSV stream returned by GetStream, with column mappings that turn the
 * Pais_Id and Capital_Id cells into Pais and Poblacion entities looked up by Id in the same
 * context. Update inserts only provinces whose Codigo is not yet stored, leaving existing rows as
 * they are, then saves once. Identifier hands Codigo to the base class as the key expression.
 */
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
    public class ProvinciaUpdater :CsvUpdater<Provincia>
    {

        public DateTime UltimaActualizacion { get => new DateTime(2023, 12, 12, 10, 0, 0); }


        public override void Update<TContext>(TContext context)
        {          
            EntityFramework.Utilities.Seeder.Seeder.GetEntitiesFromStream<Provincia>(GetStream(), CustomMappings(context)).ToList().ForEach(item =>
            {
                // A province whose Codigo already exists is skipped entirely, so AddOrUpdate is
                // reached only for codes not found.
                if (context.Set<Provincia>().Where(f=>f.Codigo == item.Codigo).FirstOrDefault() == null)
                {
                    context.Set<Provincia>().AddOrUpdate(item);
                }
            });

            try
            {
                context.SaveChanges();
            }
            catch (Exception)
            {

            }

        }

        public override CsvColumnMapping<Provincia>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<Provincia>[]
            {
                 new CsvColumnMapping<Provincia>("Pais_Id", (provincia, o) =>
                {
                    provincia.Pais  = AssignPais(o, context);
                }),

                 new CsvColumnMapping<Provincia>("Capital_Id", (provincia, o) =>
                 {
                      provincia.Capital  = AssignPoblacion(o, context);

                 }),
            };
        }




        /// <summary>
        /// The cell is converted through its string form, so an empty or non-numeric cell makes
        /// Convert.ToInt32 throw FormatException. An unknown Id leaves the navigation null, because
        /// FirstOrDefault returns null.
        /// </summary>
        private Poblacion AssignPoblacion<TContext>(object o, TContext context) where TContext : DbContext
        {
            var poblacionId = Convert.ToInt32(o.ToString());
            return context.Set<Poblacion>().FirstOrDefault(x => x.Id == poblacionId);
        }
        /// <summary>
        /// This uses the same conversion and lookup rules as AssignPoblacion, applied to the
        /// country column.
        /// </summary>
        private Pais AssignPais<TContext>(object o, TContext context) where TContext : DbContext
        {
            var paisId = Convert.ToInt32(o.ToString());
            return context.Set<Pais>().FirstOrDefault(x => x.Id == paisId);
        }
        protected override Expression<Func<Provincia, object>> Identifier { get { return x => x.Codigo; } }
    }
}
