/*
 * Synchronises Pais rows with a CSV stream. Each parsed country is matched by Id against the
 * database. New ones are added, and existing ones get Nombre, Codigo and CodigoISO overwritten.
 * The Id comes from the file through a custom mapping, so database Ids follow the CSV. All changes
 * are committed in one SaveChanges at the end.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq.Expressions;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class PaisUpdater : CsvUpdater<Pais>
    {
        public DateTime UltimaActualizacion => new DateTime(2019, 12, 10, 10, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            foreach (Pais pais in Seeder.GetEntitiesFromStream<Pais>(GetStream(), CustomMappings(context)))
            {
                // One database query per CSV row.
                Pais paisDdBB = context.Set<Pais>().Where(f => f.Id == pais.Id).FirstOrDefault();

                // AddOrUpdate with no key expression matches on the entity's primary key, which is
                // the Id set from the CSV.
                if (paisDdBB == null)
                    context.Set<Pais>().AddOrUpdate(pais);
                else
                {
                    paisDdBB.Nombre = pais.Nombre;
                    paisDdBB.Codigo = pais.Codigo;
                    paisDdBB.CodigoISO = pais.CodigoISO;
                }
            }
            // Any SaveChanges failure reaches the caller with its original stack, and no partial
            // work is kept.
            try
            {
                context.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override CsvColumnMapping<Pais>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<Pais>[]
            {
                new CsvColumnMapping<Pais>("Id",(pais, o) => pais=AssignId(pais,o,context))
            };
        }

        /// <summary>
        /// Convert.ToInt32 turns a cell like "34" into 34; non-numeric text throws FormatException
        /// and stops the whole import.
        /// </summary>
        private Pais AssignId(Pais pais, object o, object context)
        {
            int intId = Convert.ToInt32(o);
            pais.SetId(intId);
            
            return pais;
        }

        /// <summary>
        /// The base class receives Nombre as identifier, even though Update itself matches rows by
        /// Id.
        /// </summary>
        protected override Expression<Func<Pais, object>> Identifier => x => x.Nombre;
    }
}
