using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio
{
    public static class QueryExtensions
    {
        /// <summary>
        /// Reads an ordered query in pages of pageSize rows; a page is stretched past pageSize
        /// until the key changes, so rows sharing a key (one job's items) never split over pages.
        /// </summary>
        public static IEnumerable<T> PaginateWithReps<T, TKey>(this IQueryable<T> query, Func<T, TKey> key, int pageSize)
        {
            int skip = 0;
            while (true)
            {
                List<T> page = query.Skip(skip).Take(pageSize).ToList();
                if (page.Count == 0)
                    yield break;
                skip += page.Count;
                if (page.Count == pageSize)
                {
                    TKey last = key(page[page.Count - 1]);
                    foreach (T row in query.Skip(skip))
                    {
                        if (!EqualityComparer<TKey>.Default.Equals(key(row), last))
                            break;
                        page.Add(row);
                        skip++;
                    }
                }
                foreach (T row in page)
                    yield return row;
                if (page.Count < pageSize)
                    yield break;
            }
        }
    }
}
