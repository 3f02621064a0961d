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
    /// Maps to the Attachments.JobItems table; same shape as AttachmentJob but keyed to a job item
    /// through JobItemUID.
    /// </summary>
    [Table("Attachments.JobItems")]
    public class AttachmentJobItem
    {
        [Key]
        public Guid AttachmentID { get; set; }
        public Guid JobItemUID { get; set; }
        [StringLength(32)]
        public string Name { get; set; }
        [Required]
        [StringLength(256)]
        public string Value { get; set; }
        /// <summary>
        /// Defaults to true, so an attachment is a link unless stated otherwise.
        /// </summary>
        public bool Link { get; set; } = true;
        /// <summary>
        /// Only the date part survives a round trip, because the column type is date.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime CreationDate { get; set; }

        public AttachmentJobItem()
        {
        }

        public virtual JobItem JobItem { get; set; }
    }
}
