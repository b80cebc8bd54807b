using System.Collections.Generic;

namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// Projects entities into DTOs (and between any two mapped types).
    /// </summary>
    public interface ITypeAdapter
    {
        /// <summary>
        /// The projection of one object, with every member it maps.
        /// </summary>
        TTarget Adapt<TTarget>(object source);

        /// <summary>
        /// The projection of each item, leaving out the members marked for explicit expansion.
        /// </summary>
        List<TTarget> AdaptCollection<TSource, TTarget>(IEnumerable<TSource> source);
    }
}
