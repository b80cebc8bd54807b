using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Helpers over collections.
    /// </summary>
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IList<T> items, Action<T> action)
        {
            foreach (T item in items.ToList()) action(item);
        }

        /// <summary>
        /// The first item of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            return items.Where(item => seen.Add(key(item)));
        }

        /// <summary>
        /// The item with the greatest key, or the default when there is none.
        /// </summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            return items.OrderByDescending(key).FirstOrDefault();
        }

        /// <summary>
        /// The middle value, or the mean of the two middle ones; zero for an empty list.
        /// </summary>
        public static decimal Median<T>(this IEnumerable<T> items, Func<T, decimal> value)
        {
            List<decimal> sorted = items.Select(value).OrderBy(v => v).ToList();
            if (sorted.Count == 0) return 0m;
            int middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        /// <summary>
        /// The list cut into pieces of at most <paramref name="size"/> items.
        /// </summary>
        public static List<List<T>> SplitList<T>(this List<T> items, int size)
        {
            var pieces = new List<List<T>>();
            for (int i = 0; i < items.Count; i += size)
                pieces.Add(items.GetRange(i, Math.Min(size, items.Count - i)));
            return pieces;
        }

        /// <summary>
        /// The values one a line.
        /// </summary>
        public static string ToMultilineString(this IEnumerable<object> items)
        {
            return string.Join(Environment.NewLine, items.Select(i => i.Safe()));
        }

        /// <summary>
        /// Adds every item to the list, in order.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items.ToList()) list.Add(item);
        }
    }
}
