/*
 * Checks for a duplicate by building a predicate from the entity's domain signature properties and
 * running it with Any over the repository's GetAll for that type. Each signature property adds one
 * equality test to the predicate.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Core.Infraestructure.Data
{
    /// <summary>
    /// Looks in the store for another entity of the same type whose domain signature properties
    /// hold the same values (a reference compares by its Id).
    /// </summary>
    public class EntityDuplicateChecker : IEntityDuplicateChecker, ITransientDependency
    {
        private readonly IRepositoryFactory repositoryFactory;

        public EntityDuplicateChecker(IRepositoryFactory repositoryFactory)
        {
            this.repositoryFactory = repositoryFactory;
        }

        public bool DoesDuplicateExist<TEntity>(TEntity entity) where TEntity : Entity
        {
            // A null entity throws, and an entity without signature properties never counts as a
            // duplicate.
            if (entity == null) throw new ArgumentNullException("entity");
            PropertyInfo[] signature = entity.GetSignatureProperties().ToArray();
            if (signature.Length == 0) return false;
            ParameterExpression x = Expression.Parameter(typeof(TEntity), "x");
            // Starting from Id != entity.Id keeps the entity from matching itself.
            Expression condition = Expression.NotEqual(Expression.Property(x, "Id"), Expression.Constant(entity.Id));
            foreach (PropertyInfo property in signature)
                condition = Expression.AndAlso(condition, SameValue(x, property, property.GetValue(entity, null)));
            return repositoryFactory.GetAll<TEntity>().Any(Expression.Lambda<Func<TEntity, bool>>(condition, x));
        }

        private static Expression SameValue(ParameterExpression x, PropertyInfo property, object value)
        {
            Expression member = Expression.Property(x, property);
            var reference = value as EntityWithTypedId<int>;
            if (reference != null)
                return Expression.Equal(Expression.Property(member, "Id"), Expression.Constant(reference.Id));
            if (value == null || !typeof(Entity).IsAssignableFrom(property.PropertyType))
                return Expression.Equal(member, Expression.Constant(value, property.PropertyType));
            return Expression.Equal(member, Expression.Constant(null, property.PropertyType));
        }
    }
}
