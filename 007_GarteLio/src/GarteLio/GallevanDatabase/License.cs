using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace GarteLio.GallevanDatabase
{
    [Table("FENDETO.Licenses")]
    public class License
    {
        public License()
        {
        }

        [Key]
        public Guid LicenseID { get; set; }

        [Required]
        [StringLength(16)]
        public string HardwareID { get; set; }

        [Required]
        [StringLength(32)]
        public string Product { get; set; }

        [Required]
        [StringLength(10)]
        public string Version { get; set; }

        [StringLength(10)]
        public string Maintenance { get; set; }

        /// <summary>
        /// A date column keeps only the day, so any time part is lost when saved. Both dates may be
        /// null.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? StartDate { get; set; }

        [Column(TypeName = "date")]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Required licence code, up to 2048 characters.
        /// </summary>
        [Required]
        [StringLength(2048)]
        public string Code { get; set; }
    }
}
