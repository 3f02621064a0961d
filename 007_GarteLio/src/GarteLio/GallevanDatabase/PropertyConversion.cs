/*
 * Maps one row of the Importer.PropertyConversion table twice, through data-annotation attributes
 * and through LINQ to SQL mapping attributes, linking a local property name to a remote one with
 * an optional script.
 */
using Prism.Mvvm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Both table attributes must keep the same name, or the two mappings would address different
    /// tables.
    /// </summary>
    [Table("Importer.PropertyConversion")]
    [Linq.Table(Name = "Importer.PropertyConversion")]
    public class PropertyConversion
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid ConversionID { get; set; }
        [Linq.Column]
        public Guid CompanyUID { get; set; }
        [Required]
        [StringLength(64)]
        [Linq.Column]
        public string LocalPropertyName { get; set; }
        /// <summary>
        /// Unlike LocalPropertyName, this may be null, but it shares the 64-character cap.
        /// </summary>
        [StringLength(64)]
        [Linq.Column]
        public string RemotePropertyName { get; set; }
        [Linq.Column]
        public string Script { get; set; }
    }
}
