using System.Collections.Generic;

namespace GarviZo
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// A new list with the same items, so sorting it leaves the original as it was.
        /// </summary>
        public static List<T> Clone<T>(this List<T> list) { return new List<T>(list); }
    }
}
