using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The composite key of definition id plus view name allows one row per attribute per view.
    /// </summary>
    [Table("SlabtributeViewVisibility")]
    [DebuggerDisplay("ViewVisible: SlabtributeDefinition.Name")]
    public class SlabtributeViewVisibility
    {
        [Key()]
        [Column(Order = 0)]
        public Guid SlabtributeDefinitionUID { get; set; }

        [StringLength(64), Key()]
        [Column(Order = 1)]
        public string ViewVisible { get; set; }

        /// <summary>
        /// Orders attributes within one view.
        /// </summary>
        public int Ordinal { get; set; }

        public string Query { get; set; }


        public virtual SlabtributeDefinition SlabtributeDefinition { get; set; }
    }
}
