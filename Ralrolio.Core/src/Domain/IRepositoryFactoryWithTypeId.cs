using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Domain.Specification;

namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// Data access for every entity type whose key is <typeparamref name="TId"/>: reads as
    /// queries, writes saved at once unless the member says otherwise.
    /// </summary>
    public interface IRepositoryFactoryWithTypeId<TId>
    {
        /// <summary>
        /// Every stored <typeparamref name="T"/>, loading the given navigation paths with it.
        /// </summary>
        IQueryable<T> GetAll<T>(params Expression<Func<T, object>>[] includes) where T : class;

        /// <summary>
        /// The entity with that key, or null.
        /// </summary>
        T GetById<T>(TId id, params Expression<Func<T, object>>[] includes) where T : class;

        bool ExistsById<T>(TId id) where T : class;

        /// <summary>
        /// The entities that satisfy the specification, loading the given navigation paths with them.
        /// </summary>
        IQueryable<T> GetAllMatching<T>(ISpecification<T> specification, params Expression<Func<T, object>>[] includes) where T : class;

        /// <summary>
        /// The only entity that satisfies the specification, or null when none does.
        /// </summary>
        T GetSingleMatching<T>(ISpecification<T> specification) where T : class;

        /// <summary>
        /// Adds a new entity or updates a stored one, and saves.
        /// </summary>
        void SaveOrUpdate<T>(T entity) where T : class;

        /// <summary>
        /// Removes the entity with that key, and saves.
        /// </summary>
        void Delete<T>(TId id) where T : class;

        void Delete<T>(T entity) where T : class;

        /// <summary>
        /// Removes the entities; they are saved now when <paramref name="saveChanges"/> is set,
        /// else with the next save.
        /// </summary>
        void DeleteRange<T>(IEnumerable<T> entities, bool saveChanges = false) where T : class;

        /// <summary>
        /// Marks the entity (or each entity of a collection) for removal with the next save.
        /// </summary>
        void MarkAsDeleted<T>(T entity) where T : class;

        void MarkAsDeleted<T>(IEnumerable<T> entities) where T : class;

        /// <summary>
        /// Runs <paramref name="work"/> as one whole: when it throws, what it stored is rolled back
        /// and the entities it added or changed are left as they were before it, so that a later
        /// save does not store them.
        /// </summary>
        TResult AllOrNothing<TResult>(Func<TResult> work);

        IRepository<T> GetRepository<T>() where T : class;

        IRepository GetRepositoryByType(Type entityType);
    }
}
