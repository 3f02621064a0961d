// Stands in for the NWD classlib, the inventory vendor's database library (installed with its own connection
// configuration), not served here. Only the members the live scan's database manager calls. The query helper runs
// its query with parameters on the given command; the vendor's own tables (user, software properties, PLU buckets)
// are known by name only: the user has no fields, the status options are empty and the buckets hold
// no tokens.
using System.Collections.Generic;
using System.Data.SqlClient;

namespace NWDClasslib
{
    public static class QueryExtensions
    {
        /// <summary>
        /// Runs the query on the command, each property of the parameters object an @parameter, and returns
        /// column 0 of every row that is not null.
        /// </summary>
        public static List<string> GetListFromQuery(this string query, SqlCommand command, object parameters)
        {
            command.CommandText = query;
            command.Parameters.Clear();
            foreach (var property in parameters.GetType().GetProperties())
                command.Parameters.AddWithValue("@" + property.Name, property.GetValue(parameters) ?? System.DBNull.Value);
            var result = new List<string>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    if (!reader.IsDBNull(0)) result.Add(reader.GetValue(0).ToString());
            }
            return result;
        }
    }

    /// <summary>
    /// The logged-in user's record.
    /// </summary>
    public class User
    {
        public User(SqlCommand command)
        {
        }

        public string Field(string name) => null;
    }

    /// <summary>
    /// The vendor software's properties.
    /// </summary>
    public static class VpSoftwareProp
    {
        /// <summary>
        /// The statuses a scan may set, comma separated.
        /// </summary>
        public static string ScanStatusOptions => string.Empty;
    }

    public class BucketDescriptor
    {
        public enum SortOrders { Ascending, Descending }

        public enum ConditionOperators { EqualTo, NotEqualTo }

        public enum ConditionConcatenators { None, And, Or }

        public class BucketFields
        {
            public string BucketSet { get; set; }
            public string SortFieldOne { get; set; }
        }

        public BucketFields Fields { get; } = new BucketFields();

        public SortOrders SortOrderOne { get; set; }

        public void AddCondition(string group, string field, ConditionOperators op, string value, ConditionConcatenators concatenator, bool negate, string prefix)
        {
        }
    }

    /// <summary>
    /// A bucket query descriptor (the vendor's name for it).
    /// </summary>
    public class IBucketDescriptor : BucketDescriptor
    {
    }

    /// <summary>
    /// The PLU maintenance rows a descriptor selects, by token.
    /// </summary>
    public class PluMaintenanceBucketCollection
    {
        public PluMaintenanceBucketCollection(SqlCommand command, IBucketDescriptor descriptor)
        {
        }

        public Dictionary<string, object> Tokens { get; } = new Dictionary<string, object>();

        public IEnumerable<string> GetTokenValues(string group, SqlCommand command, string field, bool distinct) => new List<string>();
    }
}
