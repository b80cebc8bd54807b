using System;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification
{
    /// <summary>
    /// Joins filter expressions into one that EF can translate.
    /// </summary>
    public static class ExpressionExtensions
    {
        public static Expression<Func<TEntity, bool>> And<TEntity>(this Expression<Func<TEntity, bool>> left, Expression<Func<TEntity, bool>> right)
            where TEntity : class
        {
            return new AndSpecification<TEntity>(new DirectSpecification<TEntity>(left), new DirectSpecification<TEntity>(right)).IsSatisfiedBy();
        }
    }
}
