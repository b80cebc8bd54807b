using System.Data.Entity;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Core.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Fills the database with the entities of a CSV file embedded in the populater's assembly,
    /// by default "&lt;assembly&gt;.Data.CSV.&lt;Entity&gt;.csv" (see <see cref="CsvEntityReader"/>).
    /// </summary>
    public abstract class CsvPopulater<T> : IPopulater where T : class
    {
        /// <summary>
        /// The name of the embedded CSV resource.
        /// </summary>
        protected virtual string ResourceName
        {
            get { return string.Format("{0}.Data.CSV.{1}.csv", GetType().Assembly.GetName().Name, typeof(T).Name); }
        }

        /// <summary>
        /// The mappings of the columns that are not plain properties of the entity.
        /// </summary>
        public virtual CsvColumnMapping<T>[] CustomMappings<TContext>(TContext context) where TContext : DbContext
        {
            return new CsvColumnMapping<T>[0];
        }

        /// <summary>
        /// Adds every entity of the file and saves.
        /// </summary>
        public virtual void Populate<TContext>(TContext context) where TContext : DbContext
        {
            context.Set<T>().AddRange(ReadEntities(context));
            context.SaveChanges();
        }

        /// <summary>
        /// As <see cref="Populate{TContext}"/>, for the files whose custom mappings link each
        /// entity to objects already stored.
        /// </summary>
        public virtual void PopulateWithAssociateObject<TContext>(TContext context) where TContext : DbContext
        {
            Populate(context);
        }

        protected Stream GetStream()
        {
            Stream stream = GetType().Assembly.GetManifestResourceStream(ResourceName);
            if (stream == null) throw new FileNotFoundException("Embedded CSV resource not found", ResourceName);
            return stream;
        }

        protected System.Collections.Generic.IList<T> ReadEntities<TContext>(TContext context) where TContext : DbContext
        {
            using (Stream stream = GetStream())
            {
                return CsvEntityReader.Read(stream, CustomMappings(context)).ToList();
            }
        }
    }
}
