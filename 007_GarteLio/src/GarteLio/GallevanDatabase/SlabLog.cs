using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// What happened to a slab, when, and on which Windows device: one row per event (the columns the Locator reads).
    /// </summary>
    [Table("SlabLogs")]
    public class SlabLog
    {
        [Key, Column(Order = 0)]
        public Guid SMSlabID { get; set; }

        [Key, Column(Order = 1)]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// A SlabEventType.
        /// </summary>
        public int EventType { get; set; }

        public string WindowsDevice { get; set; }
    }

    /// <summary>
    /// The kinds of slab log events.
    /// </summary>
    public enum SlabEventType
    {
        /// <summary>
        /// The slab was unfinished automatically.
        /// </summary>
        Unfinish,

        /// <summary>
        /// The operator unfinished the slab by hand (its consumption changed).
        /// </summary>
        ModifyUnfinishConsumed
    }

    /// <summary>
    /// What the application knows of the machine it runs on.
    /// </summary>
    public static class ApplicationReferences
    {
        /// <summary>
        /// The name slab log events record their Windows device by.
        /// </summary>
        public static string WindowsDeviceName => Environment.MachineName;
    }
}
