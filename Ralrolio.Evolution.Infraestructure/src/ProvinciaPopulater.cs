/*
 * Loads provinces from a CSV resource and then wires up their relations in the database. Populate
 * bulk-inserts the rows and saves. It then runs batch updates that set each province's capital and
 * country, and that point towns at their province by code prefix. Last, it adds matching calendars
 * to the tracked provinces, which the final SaveChanges writes out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Factories.Maestros;

using Ralrolio.Evolution.Domain.Entities.Maestros;
using EntityFramework.Utilities;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    public class ProvinciaPopulater : CsvPopulater<Provincia>
    {
        public override void Populate<TContext>(TContext context)
        {
            // The Pais and Capital cells go through CustomMappings, and the inserted provinces are
            // returned for the capital and country pass.
            var provincias = context.SeedFromResourceWithBulkInsert<Provincia>(ResourceName, CustomMappings(context));
            context.SaveChanges();
            AssignCapitalesPaises(provincias, context);
            
            AssignPoblacionestoProvincias(context);
            AssignCalendariosToProvincias(context);
            
            context.SaveChanges();
      
        }

        public override CsvColumnMapping<Provincia>[] CustomMappings<TContext>(TContext context)
        {
            // The Capital cell becomes an unsaved Poblacion that holds only its code.
            // AssignCapitalesPaises later resolves that code to the stored town's Id.
            return new[]
                   {new CsvColumnMapping<Provincia>(nameof(Provincia.Pais),
                     (provincia, pais) =>
                   {
                       // SingleOrDefault leaves Pais null when no country has that ISO code, and
                       // throws if more than one does.
                       provincia.Pais = context.Set<Pais>().SingleOrDefault(x => x.CodigoISO == (string) pais);
                   }), 
                   new CsvColumnMapping<Provincia>(nameof(Provincia.Capital),
                        (provincia, capital) => provincia.Capital = PoblacionFactory.CreatePoblacion().WithCodigo((string)capital))};
        }

        private static void AssignCapitalesPaises<TContext>(IList<Provincia> provincias, TContext context)
            where TContext : DbContext
        {
            foreach (var provincia in provincias)
            {
                var capital = context.Set<Poblacion>().FirstOrDefault(x=> x.Codigo == provincia.Capital.Codigo);
                // This lookup matches on Codigo, while the CSV mapping matched on CodigoISO.
                var pais = context.Set<Pais>().FirstOrDefault(x => x.Codigo == provincia.Pais.Codigo);
                // A province whose capital is not among the seeded towns is left without one.
                if (capital != null)
                EFBatchOperation.For(context, context.Set<Provincia>()).Where(x => x.Codigo == provincia.Codigo)
                    .Update(prov=>prov.Capital.Id,x => capital.Id);
                // These batch updates run directly against the database rather than through
                // tracked entities.
                EFBatchOperation.For(context, context.Set<Provincia>()).Where(x => x.Codigo == provincia.Codigo)
                    .Update(prov=>prov.Pais.Id,x => pais.Id);
            }
        }

        private static void AssignPoblacionestoProvincias<TContext>(TContext context)
            where TContext : DbContext
        {
        
            // A town joins every province whose code is a prefix of its own. For example, province
            // "28" claims town "28079". If province codes overlap as prefixes, the one processed
            // last wins.
            foreach (var provincia in context.Set<Provincia>().ToList())
            {
                EFBatchOperation.For(context, context.Set<Poblacion>())
                    .Where(x=> x.Codigo.StartsWith(provincia.Codigo))
                    .Update(pob=> pob.Provincia.Id,poblacion => provincia.Id);
            }
        }

        private static void AssignCalendariosToProvincias<TContext>(TContext context) where TContext : DbContext
        {
            foreach (var provincia in context.Set<Provincia>().ToList())
            {
                // This blocks on the async query. Calendars are linked where their Codigo equals
                // the province's CodigoComunidad, and they are added to tracked collections that
                // only the second SaveChanges persists.
                context.Set<Calendario>().Where(x => x.Codigo == provincia.CodigoComunidad).ForEachAsync(x => provincia.Calendarios.Add(x)).GetAwaiter().GetResult();
            }
            
        }
    }
}
