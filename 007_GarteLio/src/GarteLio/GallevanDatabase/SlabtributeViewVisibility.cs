/*
 * Maps one row of dbo.SlabtributeViewVisibility, which pairs a slabtribute definition with a view
 * name and adds an ordinal and a query text. The key is composite: the definition UID comes first
 * and the view name, up to 64 characters, second, and both the Entity Framework and the LINQ to
 * SQL attributes declare this order.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("SlabtributeViewVisibility")]
    [DebuggerDisplay("ViewVisible: SlabtributeDefinition.Name")]
    [Linq.Table(Name = "dbo.SlabtributeViewVisibility")]
    public class SlabtributeViewVisibility
    {
        [Key()]
        [Column(Order = 0)]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid SlabtributeDefinitionUID { get; set; }

        [StringLength(64), Key()]
        [Column(Order = 1)]
        [Linq.Column(IsPrimaryKey = true)]
        public string ViewVisible { get; set; }

        [Linq.Column]
        public int Ordinal { get; set; }

        [Linq.Column]
        public string Query { get; set; }


        public virtual SlabtributeDefinition SlabtributeDefinition { get; set; }
    }
}
