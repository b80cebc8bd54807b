using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Mapping;

namespace Ralrolio.Core.Application.Dto
{
    /// <summary>
    /// Projects entities into DTOs through a type adapter (the AutoMapper one when none is given).
    /// </summary>
    public static class ProjectionsExtensionMethods
    {
        private static readonly ITypeAdapter DefaultTypeAdapter = new AutoMapperTypeAdapter();

        public static TProjection ProjectedAs<TProjection>(this object item, ITypeAdapter typeAdapter = null)
        {
            return (typeAdapter ?? DefaultTypeAdapter).Adapt<TProjection>(item);
        }

        public static List<TProjection> ProjectedAsCollection<TSource, TProjection>(this IEnumerable<TSource> items, ITypeAdapter typeAdapter = null)
        {
            return (typeAdapter ?? DefaultTypeAdapter).AdaptCollection<TSource, TProjection>(items);
        }

        /// <summary>
        /// Each item projected by its own type.
        /// </summary>
        public static List<TProjection> ProjectedAsCollection<TProjection>(this IEnumerable items, ITypeAdapter typeAdapter = null)
        {
            return items.Cast<object>().ProjectedAsCollection<object, TProjection>(typeAdapter);
        }
    }
}
