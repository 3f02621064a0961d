/*
 * Mirrors one row of the Actions.BackgroundTasks table and tracks a background task's progress.
 * The id constructor loads every column of the row through the given connection.
 * IncrementAttemptCount and Save then write back only the schedule, attempt count, status and
 * completion time. A task created with no connection keeps its changes in memory, and Save reports
 * false for it.
 */
namespace PrideTra
{
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;

    public class TaskInfo
    {
        public Guid BackgroundTaskID { get; set; }

        public DateTime Timestamp { get; set; }

        public string Username { get; set; }

        public DateTime? Scheduled { get; set; }

        public Guid ObjectID { get; set; }

        public string ObjectType { get; set; }

        public string Action { get; set; }

        public SqlXml Parameters { get; set; }

        public SqlXml TaskData { get; set; }

        public int AttemptCount { get; set; }

        public string Status { get; set; }

        public DateTime? Completed { get; set; }

        public bool Acknowledged { get; set; }

        public SqlConnection Connection { get; set; }

        /// <summary>
        /// The connection is optional; when it is null, Save writes nothing.
        /// </summary>
        public TaskInfo(SqlConnection connection = null)
        {
            Connection = connection;
        }
        
        /// <summary>
        /// Reads the task's row from the task table.
        /// </summary>
        public TaskInfo(SqlConnection connection, Guid taskID)
            : this(connection)
        {
            using (var command = new SqlCommand("SELECT Timestamp, Username, Scheduled, ObjectID, ObjectType, Action, Parameters, TaskData, AttemptCount, Status, Completed, Acknowledged FROM Actions.BackgroundTasks WHERE BackgroundTaskID = @id", connection))
            {
                command.Parameters.AddWithValue("@id", taskID);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // A missing id throws instead of leaving the properties at their defaults.
                    if (!reader.Read())
                        throw new ArgumentException("No background task " + taskID, nameof(taskID));
                    BackgroundTaskID = taskID;
                    Timestamp = reader.GetDateTime(0);
                    Username = reader.GetString(1);
                    // Only Scheduled, Status and Completed are checked for DBNull; the other
                    // columns are read as non-null values.
                    Scheduled = reader.IsDBNull(2) ? (DateTime?)null : reader.GetDateTime(2);
                    ObjectID = reader.GetGuid(3);
                    ObjectType = reader.GetString(4);
                    Action = reader.GetString(5);
                    Parameters = reader.GetSqlXml(6);
                    TaskData = reader.GetSqlXml(7);
                    // The count is read as a 16-bit integer, which is why Save casts it back to
                    // short.
                    AttemptCount = reader.GetInt16(8);
                    Status = reader.IsDBNull(9) ? null : reader.GetString(9);
                    Completed = reader.IsDBNull(10) ? (DateTime?)null : reader.GetDateTime(10);
                    Acknowledged = reader.GetBoolean(11);
                }
            }
        }

        public void IncrementAttemptCount(DateTime nextAttempt)
        {
            // Both changes are made before Save, so one UPDATE stores the new count and the new
            // schedule together.
            AttemptCount++;
            Scheduled = nextAttempt;
            Save();
        }

        /// <summary>
        /// Writes the task's progress (schedule, attempts, status, completion) back to its row; a
        /// task without a connection holds it in memory only. False when no row was written.
        /// </summary>
        internal bool Save()
        {
            if (Connection == null)
                return false;
            using (var command = new SqlCommand("UPDATE Actions.BackgroundTasks SET Scheduled = @scheduled, AttemptCount = @attempts, Status = @status, Completed = @completed WHERE BackgroundTaskID = @id", Connection))
            {
                // Null properties are sent as DBNull, so they clear the column in the row.
                command.Parameters.AddWithValue("@scheduled", (object)Scheduled ?? DBNull.Value);
                command.Parameters.AddWithValue("@attempts", (short)AttemptCount);
                command.Parameters.AddWithValue("@status", (object)Status ?? DBNull.Value);
                command.Parameters.AddWithValue("@completed", (object)Completed ?? DBNull.Value);
                command.Parameters.AddWithValue("@id", BackgroundTaskID);
                // True only when exactly one row matched the task's id.
                return command.ExecuteNonQuery() == 1;
            }
        }
	}
}
