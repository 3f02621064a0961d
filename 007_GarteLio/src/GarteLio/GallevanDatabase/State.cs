using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Each row is a named state for a Target, ordered by Ordinal within that target.
    /// </summary>
    public class State
    {
        public Guid StateID { get; set; }

        [StringLength(64)]
        public string Target { get; set; }

        public int Ordinal { get; set; }

        /// <summary>
        /// Mapped to a column named State; the property cannot share its class's name.
        /// </summary>
        [Column("State"), StringLength(32)]
        public string State1 { get; set; }

        public bool Lock { get; set; }
    }
}
