using System;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification
{
    /// <summary>
    /// Base of the specifications: a condition on <typeparamref name="TEntity"/> given as an
    /// expression.
    /// </summary>
    public abstract class Specification<TEntity> : ISpecification<TEntity> where TEntity : class
    {
        public abstract Expression<Func<TEntity, bool>> IsSatisfiedBy();
    }
}
