using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Choices form a tree through ParentChoiceUID; a null parent marks a top-level choice, and
    /// Ordinal may be null when no ordering is set.
    /// </summary>
    [DebuggerDisplay("{Choice}, {Ordinal}, (Parent:{ParentChoice.Choice})")]
    public class SlabtributeChoice
    {
        public Guid SlabtributeChoiceID { get; set; }

        public Guid SlabtributeDefinitionUID { get; set; }

        public int? Ordinal { get; set; }

        [StringLength(64)]
        public string Choice { get; set; }

        /// <summary>
        /// Points at another choice row, which fills ParentChoice and that row's ChildrenChoices.
        /// </summary>
        public Guid? ParentChoiceUID { get; set; }

        public virtual ICollection<SlabtributeChoice> ChildrenChoices { get; set; }

        public virtual SlabtributeChoice ParentChoice { get; set; }

        public virtual SlabtributeDefinition SlabtributeDefinition { get; set; }
    }
}
