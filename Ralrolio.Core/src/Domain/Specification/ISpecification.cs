using System;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification
{
    /// <summary>
    /// A condition on <typeparamref name="TEntity"/> as an expression that EF can translate.
    /// </summary>
    public interface ISpecification<TEntity> where TEntity : class
    {
        Expression<Func<TEntity, bool>> IsSatisfiedBy();
    }
}
