using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// One workstation's hardware record, as the licence manager sends it.
    /// </summary>
    [Table("UserData")]
    [Linq.Table(Name = "dbo.UserData")]
    public class UserData
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid ID { get; set; }

        [Linq.Column]
        public long MemoryInfo { get; set; }

        [Linq.Column]
        public string Data { get; set; }

        [Linq.Column]
        public string Drives { get; set; }

        [Linq.Column]
        public string ETH0 { get; set; }

        [Linq.Column]
        public string Contact { get; set; }

        [Linq.Column]
        public string Version { get; set; }

        [Linq.Column]
        public DateTime UpdateDT { get; set; }
    }
}
