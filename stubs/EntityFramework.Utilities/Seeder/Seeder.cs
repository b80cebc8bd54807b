// Stand-in for EntityFramework.Utilities written for this project: entities read from embedded CSV files (by the core's CSV reader) and stored through EF.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;

namespace EntityFramework.Utilities.Seeder
{
    public static class Seeder
    {
        public static IList<T> GetEntitiesFromStream<T>(this Stream stream, params CsvColumnMapping<T>[] additionalMapping)
        {
            return CsvEntityReader.Read(stream, additionalMapping);
        }

        /// <summary>
        /// Adds the entities of the file, or updates the stored ones with the same identifier.
        /// </summary>
        public static IList<T> SeedFromResource<T>(this DbContext context, string embeddedResourceName, Expression<Func<T, object>> identifierExpression, params CsvColumnMapping<T>[] additionalMapping)
            where T : class
        {
            IList<T> entities = ReadResource(embeddedResourceName, additionalMapping);
            context.Set<T>().AddOrUpdate(identifierExpression, entities.ToArray());
            return entities;
        }

        /// <summary>
        /// Inserts the entities of the file at once (see <see cref="IEFBatchOperationBase{TContext,T}.InsertAll{TEntity}"/>).
        /// </summary>
        public static IList<T> SeedFromResourceWithBulkInsert<T>(this DbContext context, string embeddedResourceName, params CsvColumnMapping<T>[] additionalMapping)
            where T : class
        {
            IList<T> entities = ReadResource(embeddedResourceName, additionalMapping);
            EFBatchOperation.For(context, context.Set<T>()).InsertAll(entities);
            return entities;
        }

        private static IList<T> ReadResource<T>(string embeddedResourceName, CsvColumnMapping<T>[] additionalMapping)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                using (Stream stream = assembly.GetManifestResourceStream(embeddedResourceName))
                {
                    if (stream != null) return stream.GetEntitiesFromStream(additionalMapping);
                }
            }
            throw new FileNotFoundException("Embedded CSV resource not found", embeddedResourceName);
        }
    }
}
