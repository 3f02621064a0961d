using Prism.Mvvm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Maps to the PropertyConversion table in the Importer schema rather than the default schema.
    /// </summary>
    [Table("Importer.PropertyConversion")]
    public class PropertyConversion
    {
        [Key]
        public Guid ConversionID { get; set; }
        public Guid CompanyUID { get; set; }
        [Required]
        [StringLength(64)]
        public string LocalPropertyName { get; set; }
        /// <summary>
        /// Optional, unlike LocalPropertyName, which is required; both are limited to 64
        /// characters.
        /// </summary>
        [StringLength(64)]
        public string RemotePropertyName { get; set; }
        public string Script { get; set; }
    }
}
