using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace ServiceContracts.Utilities
{
    /// <summary>
    /// Checks on the remnant slabtributes (extended properties) changed since a cutoff, run on a
    /// command the caller owns: each check resets its text, type and parameters before it runs.
    /// A slabtribute is a name in GALLEVAN_PROPERTY_NAMES; its values are rows of
    /// GALLEVAN_EXTENDED_PROPERTIES in a slab's property set (GALLEVAN_PROPERTY_SETS), which carries
    /// the date it changed.
    /// </summary>
    public static class SlabtributeChanges
    {
        /// <summary>
        /// A numeric slabtribute (the image width, height and DPI) is worth a look when it is
        /// known and some slab's property set holding it changed at or after the cutoff.
        /// </summary>
        public static bool NumberIsValid(SqlCommand cmd, string propertyName, DateTime cutoffDate)
        {
            return TributesValueChangedSince(cmd, propertyName, null, cutoffDate)
                .Any(tribute => tribute.Item1.Any(dates => dates.Count > 0));
        }

        /// <summary>
        /// Any other slabtribute is worth a look when it is known and one of the given slabs has a
        /// property set holding it changed at or after the cutoff.
        /// </summary>
        public static bool StringIsValid(SqlCommand cmd, string propertyName, List<string> slabIds, DateTime cutoffDate)
        {
            return TributesValueChangedSince(cmd, propertyName, slabIds, cutoffDate)
                .Any(tribute => tribute.Item1.Any(dates => dates.Count > 0));
        }

        /// <summary>
        /// One entry for each key the slabtribute is named under (none when the name is unknown):
        /// Item1 holds, for each slab in the order given, the change dates of its property sets
        /// holding that key at or after the cutoff; Item2 is the key. With no slab ids, Item1 holds
        /// one list: the change dates over all slabs.
        /// </summary>
        public static List<Tuple<List<List<DateTime>>, int>> TributesValueChangedSince(SqlCommand cmd, string propertyName, List<string> slabIds, DateTime cutoffDate)
        {
            var keys = new List<int>();
            cmd.CommandText = "SELECT [key] FROM [dbo].[GALLEVAN_PROPERTY_NAMES] WHERE [value] = @name";
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@name", propertyName);
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                    keys.Add(Convert.ToInt32(reader[0]));
            }

            var result = new List<Tuple<List<List<DateTime>>, int>>();
            foreach (int key in keys)
            {
                var changes = new List<Tuple<string, DateTime>>();
                cmd.CommandText = @"
                    SELECT ps.[slab_id], ps.[extended_properties_change_date]
                    FROM [dbo].[GALLEVAN_EXTENDED_PROPERTIES] ep
                    JOIN [dbo].[GALLEVAN_PROPERTY_SETS] ps ON ep.[sp_id] = ps.[guid]
                    WHERE ep.[extended_properties_key] = @key AND ps.[extended_properties_change_date] >= @toc";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@key", key);
                cmd.Parameters.AddWithValue("@toc", cutoffDate);
                if (slabIds != null && slabIds.Count > 0)
                {
                    cmd.CommandText += " AND ps.[slab_id] IN (" + string.Join(",", slabIds.Select((id, index) => $"@id{index}")) + ")";
                    for (int i = 0; i < slabIds.Count; i++)
                        cmd.Parameters.AddWithValue($"@id{i}", slabIds[i]);
                }
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        changes.Add(Tuple.Create(Convert.ToString(reader[0]), Convert.ToDateTime(reader[1])));
                }

                var perSlab = slabIds != null && slabIds.Count > 0
                    ? slabIds.Select(id => changes.Where(c => string.Equals(c.Item1, id, StringComparison.OrdinalIgnoreCase)).Select(c => c.Item2).ToList()).ToList()
                    : new List<List<DateTime>> { changes.Select(c => c.Item2).ToList() };
                result.Add(Tuple.Create(perSlab, key));
            }

            return result;
        }

        /// <summary>
        /// A slabtribute may be removed outright unless its key is a tagged one
        /// (vw_Authorization_TagEpk), whose values stay.
        /// </summary>
        public static bool CanDeleteSlabtribute(SqlCommand cmd, int key)
        {
            cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[vw_Authorization_TagEpk] WHERE [epk] = @key";
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@key", key);
            return Convert.ToInt32(cmd.ExecuteScalar()) == 0;
        }
    }
}
