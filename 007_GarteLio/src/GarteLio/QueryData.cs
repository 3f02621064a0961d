using System;
using System.Data.SqlClient;

namespace GarteLio
{
    /// <summary>
    /// Single-value writes to the database of the current connection.
    /// </summary>
    public static class QueryData
    {
        /// <summary>
        /// Stores the value under the name in dbo.CustomVariables: the row is updated when the name
        /// is there, inserted otherwise.
        /// </summary>
        public static void CustomVariablesInsertUpdateData(string name, string value)
        {
            using (SqlConnection connection = new SqlConnection(PublicSettings.CurrentConnection.ConnectionString))
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = "UPDATE dbo.CustomVariables SET Value = @value WHERE Name = @name; " +
                    "IF @@ROWCOUNT = 0 INSERT INTO dbo.CustomVariables (Name, Value) VALUES (@name, @value)";
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@value", (object)value ?? DBNull.Value);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
