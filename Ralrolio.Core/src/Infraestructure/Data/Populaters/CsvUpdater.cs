using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;

namespace Ralrolio.Core.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Brings the entities of a CSV file up to date in an existing database: each one is added,
    /// or updated when a stored one has the same <see cref="Identifier"/>.
    /// </summary>
    public abstract class CsvUpdater<T> : CsvPopulater<T>, IUpdater where T : class
    {
        /// <summary>
        /// What identifies an entity of the file in the store; by default its Id.
        /// </summary>
        protected virtual Expression<Func<T, object>> Identifier
        {
            get
            {
                ParameterExpression x = Expression.Parameter(typeof(T), "x");
                return Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.Property(x, "Id"), typeof(object)), x);
            }
        }

        public virtual void Update<TContext>(TContext context) where TContext : DbContext
        {
            context.Set<T>().AddOrUpdate(Identifier, ReadEntities(context).ToArray());
            context.SaveChanges();
        }
    }
}
