/*
 * Maps one row of dbo.States, which holds a target, an ordinal, a state text of up to 32
 * characters and a lock flag. The property State1 is mapped to the State column because a C#
 * member cannot share its class's name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Linq.Table(Name = "dbo.States")]
    public class State
    {
        [Linq.Column(IsPrimaryKey = true)]
        public Guid StateID { get; set; }

        [StringLength(64)]
        [Linq.Column]
        public string Target { get; set; }

        [Linq.Column]
        public int Ordinal { get; set; }

        [Column("State"), StringLength(32)]
        [Linq.Column(Name = "State")]
        public string State1 { get; set; }

        [Linq.Column]
        public bool Lock { get; set; }
    }
}
