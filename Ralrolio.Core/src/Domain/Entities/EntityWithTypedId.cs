using System;
using System.Collections.Generic;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// A persisted object identified by an Id of type <typeparamref name="TId"/>. Two entities
    /// with the same Id are the same entity; a new entity (default Id) compares by signature.
    /// </summary>
    [Serializable]
    public abstract class EntityWithTypedId<TId> : BaseObject, ITransientEntity
    {
        public virtual TId Id { get; protected set; }

        /// <summary>
        /// True while the entity has not been given an Id by the database.
        /// </summary>
        public virtual bool IsTransient()
        {
            return Id == null || Id.Equals(default(TId));
        }

        public virtual void SetId(TId id)
        {
            Id = id;
        }

        public override bool Equals(object obj)
        {
            EntityWithTypedId<TId> compareTo = obj as EntityWithTypedId<TId>;
            if (ReferenceEquals(this, compareTo)) return true;
            if (compareTo == null || !GetTypeUnproxied().Equals(compareTo.GetTypeUnproxied())) return false;
            if (!IsTransient() && !compareTo.IsTransient()) return Id.Equals(compareTo.Id);
            return IsTransient() && compareTo.IsTransient() && HasSameObjectSignatureAs(compareTo);
        }

        public override int GetHashCode()
        {
            return IsTransient() ? base.GetHashCode() : (GetTypeUnproxied().GetHashCode() * 31) ^ Id.GetHashCode();
        }

        /// <summary>
        /// An aggregate may only be linked once it is stored: throws when <paramref name="entity"/>
        /// is new.
        /// </summary>
        protected void CheckNotNewAggregateAssignation<T>(T entity) where T : class
        {
            var stored = entity as ITransientEntity;
            if (stored != null && stored.IsTransient())
                throw new InvalidOperationException(string.Format("Cannot assign a new {0} to {1}: save it first", entity.GetType().Name, GetType().Name));
        }
    }

    /// <summary>
    /// An entity that can tell whether it is stored yet, whatever the type of its key.
    /// </summary>
    internal interface ITransientEntity
    {
        bool IsTransient();
    }
}
