using System;
using System.Collections.Generic;

namespace PelleVio
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// The last item, or the default value when there is none.
        /// </summary>
        public static T LastItem<T>(this IEnumerable<T> items)
        {
            return System.Linq.Enumerable.LastOrDefault(items);
        }
    }
}
