/*
 * Maps one row of dbo.SlabtributeChoices for LINQ to SQL. Each row is a choice text of up to 64
 * characters that belongs to one slabtribute definition, with an optional ordinal and an optional
 * parent choice reached through ParentChoiceUID, ParentChoice and ChildrenChoices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [DebuggerDisplay("{Choice}, {Ordinal}, (Parent:{ParentChoice.Choice})")]
    [Linq.Table(Name = "dbo.SlabtributeChoices")]
    public class SlabtributeChoice
    {
        [Linq.Column(IsPrimaryKey = true)]
        public Guid SlabtributeChoiceID { get; set; }

        [Linq.Column]

        public Guid SlabtributeDefinitionUID { get; set; }

        [Linq.Column]

        public int? Ordinal { get; set; }

        [StringLength(64)]
        [Linq.Column]
        public string Choice { get; set; }

        [Linq.Column]
        public Guid? ParentChoiceUID { get; set; }

        public virtual ICollection<SlabtributeChoice> ChildrenChoices { get; set; }

        public virtual SlabtributeChoice ParentChoice { get; set; }

        /// <summary>
        /// Joins this row's SlabtributeDefinitionUID to DefinitionID, the primary key of
        /// SlabtributeDefinition.
        /// </summary>
        [Linq.Association(ThisKey = "SlabtributeDefinitionUID", OtherKey = "DefinitionID", IsForeignKey = true)]

        public virtual SlabtributeDefinition SlabtributeDefinition { get; set; }
    }
}
