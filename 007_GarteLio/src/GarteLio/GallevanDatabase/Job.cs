using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("Jobs")]
    [Linq.Table(Name = "dbo.Jobs")]
    public class Job
    {
        public Job()
        {
            AttachmentJob = new HashSet<AttachmentJob>();
            JobItems = new HashSet<JobItem>();
        }
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid JobID { get; set; }
        /// <summary>
        /// All three links are nullable, so a job can be saved without a customer, owner or
        /// reseller.
        /// </summary>
        [Linq.Column]
        public Guid? CustomerUID { get; set; }
        [Linq.Column]
        public Guid? OwnerUID { get; set; }
        [Linq.Column]
        public Guid? ResellerUID { get; set; }
        /// <summary>
        /// The SQL date type keeps only the calendar day, so any time of day is lost on save.
        /// </summary>
        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Entity Framework validation rejects Description or ID values longer than 64 characters.
        /// </summary>
        [StringLength(64)]
        [Linq.Column]
        public string Description { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string ID { get; set; }
        /// <summary>
        /// Stored as SQL money, and a null value means the job has no price.
        /// </summary>
        [Column(TypeName = "money")]
        [Linq.Column]
        public decimal? Price { get; set; }
        public virtual ICollection<AttachmentJob> AttachmentJob { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual ICollection<JobItem> JobItems { get; set; }
        public virtual User User { get; set; }
        public virtual Reseller Reseller { get; set; }

        /// <summary>
        /// The mill (the shop that owns the job) whose slabs the job is cut from; null for a job
        /// without owner.
        /// </summary>
        public JobFacet GetFacet()
        {
            return OwnerUID.HasValue ? new JobFacet { MillUID = OwnerUID.Value } : null;
        }

        /// <summary>
        /// The job's ID and description, as the header of its items in the job tree.
        /// </summary>
        [NotMapped]
        public string DetailsString
        {
            get { return string.Join(" - ", new[] { ID, Description }.Where(s => !string.IsNullOrEmpty(s))); }
        }
    }

    public class JobFacet
    {
        public Guid MillUID { get; set; }
    }
}
