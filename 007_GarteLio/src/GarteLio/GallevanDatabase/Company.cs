using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Maps to the Companies table in the Importer schema.
    /// </summary>
    [Table("Importer.Companies")]
    public class Company
    {
        public Guid CompanyID { get; set; }
        /// <summary>
        /// Required and at most 50 characters, checked by Entity Framework validation on save.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string CompanyName { get; set; }
        [Required]
        public string BrandIDs { get; set; }
    }
}
