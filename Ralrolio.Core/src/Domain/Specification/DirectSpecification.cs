/*
 * A specification that wraps a given predicate expression and returns it unchanged.
 */
using System;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification
{
    /// <summary>
    /// A specification given directly by its expression.
    /// </summary>
    public class DirectSpecification<TEntity> : Specification<TEntity> where TEntity : class
    {
        private readonly Expression<Func<TEntity, bool>> matchingCriteria;

        public DirectSpecification(Expression<Func<TEntity, bool>> matchingCriteria)
        {
            // A null predicate is refused here, so IsSatisfiedBy never returns null.
            if (matchingCriteria == null) throw new ArgumentNullException("matchingCriteria");
            this.matchingCriteria = matchingCriteria;
        }

        public override Expression<Func<TEntity, bool>> IsSatisfiedBy()
        {
            return matchingCriteria;
        }
    }
}
