/*
 * Maps a LayoutStatusChange row for Entity Framework and LINQ to SQL: a layout's move between two
 * states and the resulting slab state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("LayoutStatusChange")]
    [Linq.Table(Name = "dbo.LayoutStatusChange")]
    public class LayoutStatusChange
    {
        public LayoutStatusChange()
        {
        }

        /// <summary>
        /// Only LINQ to SQL is told this is the key; Entity Framework finds it by its
        /// class-name-plus-ID name convention.
        /// </summary>
        [Linq.Column(IsPrimaryKey = true)]
        public Guid LayoutStatusChangeID { get; set; }

        [Required]
        [StringLength(32)]
        [Linq.Column]
        public string StateFrom { get; set; }

        [Required]
        [StringLength(32)]
        [Linq.Column]
        public string StateTo { get; set; }

        [Required]
        [StringLength(32)]
        [Linq.Column]
        public string SlabStateResult { get; set; }
    }
}
