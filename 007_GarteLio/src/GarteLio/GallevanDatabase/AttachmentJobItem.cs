/*
 * Maps one row of the Attachments.JobItems table for Entity Framework and for LINQ to SQL, with
 * the same columns and defaults as the job attachments. Here each row holds a name and value for
 * the job item whose UID it carries, reached through the JobItem navigation.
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
    [Table("Attachments.JobItems")]
    [Linq.Table(Name = "Attachments.JobItems")]
    public class AttachmentJobItem
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid AttachmentID { get; set; }
        [Linq.Column]
        public Guid JobItemUID { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string Name { get; set; }
        [Required]
        [StringLength(256)]
        [Linq.Column]
        public string Value { get; set; }
        [Linq.Column]
        public bool Link { get; set; } = true;
        /// <summary>
        /// A SQL date column: the time of day is dropped on save.
        /// </summary>
        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime CreationDate { get; set; }

        public AttachmentJobItem()
        {
        }

        public virtual JobItem JobItem { get; set; }
    }
}
