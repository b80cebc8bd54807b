/*
 * A specification that combines two specifications into one expression joined by AndAlso, so the
 * pair can be used as a single query predicate.
 */
using System;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification
{
    /// <summary>
    /// Satisfied when both specifications are.
    /// </summary>
    public class AndSpecification<TEntity> : Specification<TEntity> where TEntity : class
    {
        private readonly ISpecification<TEntity> leftSideSpecification;
        private readonly ISpecification<TEntity> rightSideSpecification;

        /// <summary>
        /// Both sides are required; a null side throws before any expression is built.
        /// </summary>
        public AndSpecification(ISpecification<TEntity> leftSide, ISpecification<TEntity> rightSide)
        {
            if (leftSide == null) throw new ArgumentNullException("leftSide");
            if (rightSide == null) throw new ArgumentNullException("rightSide");
            leftSideSpecification = leftSide;
            rightSideSpecification = rightSide;
        }

        /// <summary>
        /// Asks each side for its expression on every call, so the result follows whatever the
        /// sides return at that moment.
        /// </summary>
        public override Expression<Func<TEntity, bool>> IsSatisfiedBy()
        {
            Expression<Func<TEntity, bool>> left = leftSideSpecification.IsSatisfiedBy();
            Expression<Func<TEntity, bool>> right = rightSideSpecification.IsSatisfiedBy();
            // The right body is rewritten onto the left parameter, so EF sees one lambda.
            Expression rightBody = new ParameterRebinder(right.Parameters[0], left.Parameters[0]).Visit(right.Body);
            // AndAlso evaluates the right body only when the left one is true, and the result
            // keeps the left lambda's parameter.
            return Expression.Lambda<Func<TEntity, bool>>(Expression.AndAlso(left.Body, rightBody), left.Parameters);
        }

        private sealed class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Swaps only that exact parameter instance; any other parameter passes through
                // unchanged.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
