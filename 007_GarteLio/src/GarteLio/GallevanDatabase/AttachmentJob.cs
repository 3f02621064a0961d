/*
 * Maps one row of the Attachments.Jobs table for both Entity Framework, through the data
 * annotations, and LINQ to SQL, through the aliased Linq mapping attributes, so each column
 * carries two attribute sets. A row holds a short name and a string value for the job whose UID it
 * carries. DefaultView and View read that pair as the view setting.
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
    [Table("Attachments.Jobs")]
    [Linq.Table(Name = "Attachments.Jobs")]
    public class AttachmentJob
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid AttachmentID { get; set; }
        [Linq.Column]
        public Guid JobUID { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string Name { get; set; }
        [Required]
        [StringLength(256)]
        [Linq.Column]
        public string Value { get; set; }
        /// <summary>
        /// New attachments count as links unless set otherwise.
        /// </summary>
        [Linq.Column]
        public bool Link { get; set; } = true;
        /// <summary>
        /// Stored as a SQL date, so the time of day is not kept in the database.
        /// </summary>
        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime CreationDate { get; set; }

        public AttachmentJob()
        {
        }

        public virtual Job Job { get; set; }

        /// <summary>
        /// An attachment named DefaultView names in its value the view the program opens with.
        /// </summary>
        [NotMapped]
        public bool DefaultView => Name == "DefaultView";

        [NotMapped]
        public string View => Value;
    }
}
