/*
 * Maps one row of the FENDETO.Licenses table for both Entity Framework and LINQ to SQL: a licence
 * tied to a hardware ID, product and version, with an optional maintenance label and date range
 * and a required code of up to 2048 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("FENDETO.Licenses")]
    [Linq.Table(Name = "FENDETO.Licenses")]
    public class License
    {
        public License()
        {
        }

        /// <summary>
        /// Each mapper reads only its own attribute, so the key is marked twice.
        /// </summary>
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid LicenseID { get; set; }

        [Required]
        [StringLength(16)]
        [Linq.Column]
        public string HardwareID { get; set; }

        [Required]
        [StringLength(32)]
        [Linq.Column]
        public string Product { get; set; }

        [Required]
        [StringLength(10)]
        [Linq.Column]
        public string Version { get; set; }

        [StringLength(10)]
        [Linq.Column]
        public string Maintenance { get; set; }

        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime? StartDate { get; set; }

        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime? EndDate { get; set; }

        [Required]
        [StringLength(2048)]
        [Linq.Column]
        public string Code { get; set; }
    }
}
