using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// An entity with an integer Id.
    /// </summary>
    [Serializable]
    public abstract class Entity : EntityWithTypedId<int>
    {
    }
}
