/*
 * Maps a queued action in Actions.BackgroundTasks for Entity Framework and LINQ to SQL. A row
 * names its user, its target object by ID and type, and the action, with optional XML parameters
 * and task data. Progress is tracked by the attempt count, status, completion time and
 * acknowledgement flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Linq;
using System.Data.Sql;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("Actions.BackgroundTasks")]
    [Linq.Table(Name = "Actions.BackgroundTasks")]
    public class BackgroundTask
    {
        /// <summary>
        /// Only LINQ to SQL is told this is the key; Entity Framework takes it by its ClassName
        /// plus ID naming convention.
        /// </summary>
        [Linq.Column(IsPrimaryKey = true)]
        public Guid BackgroundTaskID { get; set; }
        [Linq.Column]
        public DateTime Timestamp { get; set; }
        [Required]
        [StringLength(64)]
        [Linq.Column]
        public string Username { get; set; }
        /// <summary>
        /// Null when the task has no scheduled time.
        /// </summary>
        [Linq.Column]
        public DateTime? Scheduled { get; set; }
        [Linq.Column]
        public Guid ObjectID { get; set; }
        [Required]
        [StringLength(32)]
        [Linq.Column]
        public string ObjectType { get; set; }
        [StringLength(64)]
        [Required]
        [Linq.Column]
        public string Action { get; set; }
        [Column(TypeName = "xml")]
        [Linq.Column]
        public string Parameters { get; set; }
        [Column(TypeName = "xml")]
        [Linq.Column]
        public string TaskData { get; set; }
        /// <summary>
        /// Starts at zero for a new task.
        /// </summary>
        [Linq.Column]
        public short AttemptCount { get; set; } = 0;
        [Linq.Column]
        public string Status { get; set; }
        /// <summary>
        /// Null until the task is completed.
        /// </summary>
        [Linq.Column]
        public DateTime? Completed { get; set; }
        /// <summary>
        /// New tasks start unacknowledged.
        /// </summary>
        [Linq.Column]
        public bool Acknowledged { get; set; } = false;

        public BackgroundTask()
        {
        }
    }
}
