using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Linq;
using System.Data.Sql;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Maps to the Actions.BackgroundTasks table; one row is one queued action on the object named
    /// by ObjectID and ObjectType.
    /// </summary>
    [Table("Actions.BackgroundTasks")]
    public class BackgroundTask
    {
        public Guid BackgroundTaskID { get; set; }
        public DateTime Timestamp { get; set; }
        [Required]
        [StringLength(64)]
        public string Username { get; set; }
        /// <summary>
        /// Null means the task has no scheduled time set.
        /// </summary>
        public DateTime? Scheduled { get; set; }
        public Guid ObjectID { get; set; }
        [Required]
        [StringLength(32)]
        public string ObjectType { get; set; }
        [StringLength(64)]
        [Required]
        public string Action { get; set; }
        /// <summary>
        /// Parameters and TaskData are stored as xml columns, so any value written must be
        /// well-formed XML or null.
        /// </summary>
        [Column(TypeName = "xml")]
        public string Parameters { get; set; }
        [Column(TypeName = "xml")]
        public string TaskData { get; set; }
        /// <summary>
        /// Starts at zero for a new task; a short caps the count at 32767.
        /// </summary>
        public short AttemptCount { get; set; } = 0;
        public string Status { get; set; }
        /// <summary>
        /// Stays null until the task finishes; Acknowledged starts false.
        /// </summary>
        public DateTime? Completed { get; set; }
        public bool Acknowledged { get; set; } = false;

        public BackgroundTask()
        {
        }
    }
}
