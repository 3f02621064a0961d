/*
 * Maps a company row of Importer.Companies for both the Entity Framework and the LINQ to SQL
 * mappers, with CompanyID as the LINQ to SQL key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("Importer.Companies")]
    [Linq.Table(Name = "Importer.Companies")]
    public class Company
    {
        [Linq.Column(IsPrimaryKey = true)]
        public Guid CompanyID { get; set; }
        [Required]
        [StringLength(50)]
        [Linq.Column]
        public string CompanyName { get; set; }
        [Required]
        [Linq.Column]
        public string BrandIDs { get; set; }
    }
}
