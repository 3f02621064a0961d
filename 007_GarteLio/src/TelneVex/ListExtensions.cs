using System.Collections.Generic;

namespace TelneVex
{
    public static class ListExtensions
    {
        /// <summary>
        /// The list becomes a copy of the source: same entries, same order.
        /// </summary>
        public static void ListCopy<T>(this List<T> list, IEnumerable<T> source)
        {
            List<T> entries = new List<T>(source);
            list.Clear();
            list.AddRange(entries);
        }
    }
}
