using System;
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

        /// <summary>
        /// The projection of the item as <paramref name="projectionType"/>, a type known only at run time.
        /// </summary>
        public static object ProjectedAs(this object item, Type projectionType, ITypeAdapter typeAdapter = null)
        {
            return typeof(ITypeAdapter).GetMethod("Adapt").MakeGenericMethod(projectionType).Invoke(typeAdapter ?? DefaultTypeAdapter, new[] { item });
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
