/*
 * Builds LINQ expressions at run time from dot-separated property paths. It can produce a typed
 * selector that returns object, or a whole query chain that turns each collection on the path into
 * a SelectMany. Apply composes one Queryable call per step, PathType follows property types by
 * reflection, and ItemType detects collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Core.Domain.Specification.Bases
{
    /// <summary>
    /// Builds query selectors from dot-separated property paths such as "A.B.C".
    /// </summary>
    public static class DynamicSelectorBuilder
    {
        /// <summary>
        /// x => (object)x.A.B.C for the path "A.B.C".
        /// </summary>
        public static Expression<Func<T, object>> BuildSelector<T>(string propertyPath)
        {
            ParameterExpression x = Expression.Parameter(typeof(T), "x");
            // Each segment wraps the previous expression in a property access; a name that is not
            // a property throws.
            Expression body = propertyPath.Split('.').Aggregate((Expression)x, Expression.Property);
            // The conversion to object boxes value types.
            return Expression.Lambda<Func<T, object>>(Expression.Convert(body, typeof(object)), x);
        }

        /// <summary>
        /// The values the path reaches from each entity of the query, flattening every collection
        /// met on the way (SelectMany), as an <see cref="IQueryable{T}"/> of object.
        /// </summary>
        public static IQueryable BuildQueryWithSelectMany<T>(IQueryable<T> query, string propertyPath)
        {
            IQueryable current = query;
            Type elementType = typeof(T);
            var pending = new List<string>();
            // Segments pile up until one reaches a collection. For example, Orders.Lines.Price on
            // a customer gives SelectMany(x => x.Orders), then SelectMany(x => x.Lines), then
            // Select(x => (object)x.Price).
            foreach (string segment in propertyPath.Split('.'))
            {
                pending.Add(segment);
                Type segmentType = PathType(elementType, pending);
                Type itemType = ItemType(segmentType);
                if (itemType == null) continue;
                current = Apply(current, elementType, pending, "SelectMany", typeof(IEnumerable<>).MakeGenericType(itemType), itemType);
                elementType = itemType;
                pending.Clear();
            }
            // If the path ends on a collection, pending is empty and the final Select returns each
            // item itself as object.
            return Apply(current, elementType, pending, "Select", typeof(object), typeof(object));
        }

        private static IQueryable Apply(IQueryable source, Type elementType, IList<string> path, string method, Type resultType, Type itemType)
        {
            ParameterExpression x = Expression.Parameter(elementType, "x");
            Expression body = path.Aggregate((Expression)x, Expression.Property);
            // Adds a conversion for value types and for any body whose type does not fit
            // resultType, such as boxing a value to object.
            if (body.Type.IsValueType || !resultType.IsAssignableFrom(body.Type)) body = Expression.Convert(body, resultType);
            LambdaExpression selector = Expression.Lambda(typeof(Func<,>).MakeGenericType(elementType, resultType), body, x);
            var call = Expression.Call(typeof(Queryable), method, new[] { elementType, itemType }, source.Expression, Expression.Quote(selector));
            return source.Provider.CreateQuery(call);
        }

        private static Type PathType(Type type, IEnumerable<string> path)
        {
            // A name that is not a property of the type reached makes GetProperty return null, and
            // reading PropertyType then throws.
            return path.Aggregate(type, (t, name) => t.GetProperty(name).PropertyType);
        }

        private static Type ItemType(Type type)
        {
            // Strings are excluded even though they enumerate chars, and a collection without a
            // generic IEnumerable also counts as no collection.
            if (type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type)) return null;
            Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }
    }
}
