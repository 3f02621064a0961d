namespace PrideTra
{
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;

    /// <summary>
    /// One background task record; each property lines up with a column of the task table.
    /// </summary>
    public class TaskInfo
    {
        public Guid BackgroundTaskID { get; set; }

        public DateTime Timestamp { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Null means the task has no scheduled time.
        /// </summary>
        public DateTime? Scheduled { get; set; }

        public Guid ObjectID { get; set; }

        public string ObjectType { get; set; }

        public string Action { get; set; }

        public SqlXml Parameters { get; set; }

        public SqlXml TaskData { get; set; }

        public int AttemptCount { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Stays null until the task has completed.
        /// </summary>
        public DateTime? Completed { get; set; }

        public bool Acknowledged { get; set; }

        public SqlConnection Connection { get; set; }

        /// <summary>
        /// The connection may be null here, so Connection has to be set before it is used.
        /// </summary>
        public TaskInfo(SqlConnection connection = null)
        {
        }
        
        public TaskInfo(SqlConnection connection, Guid taskID)
        {
        }

        /// <summary>
        /// Takes the time of the next attempt along with the count increment.
        /// </summary>
        public void IncrementAttemptCount(DateTime nextAttempt)
        {
        }
	}
}
