/*
 * Streams the rows of an IDataReader lazily: nothing runs until enumeration, then each step calls
 * Read once and yields that row's column values.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

namespace PelleVio
{
    public static class DataReaderExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<object[]> DataRecord(this IDataReader source)
        {
            while (source.Read())
            {
                // A new array per row, sized by FieldCount, so rows a caller has already kept are
                // not overwritten by later rows.
                var values = new object[source.FieldCount];
                source.GetValues(values);
                yield return values;
            }
        }
    }
}
