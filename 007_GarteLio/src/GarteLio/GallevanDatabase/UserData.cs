using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// One workstation's hardware record, as the licence manager sends it.
    /// </summary>
    [Table("UserData")]
    public class UserData
    {
        [Key]
        public Guid ID { get; set; }

        public long MemoryInfo { get; set; }

        public string Data { get; set; }

        public string Drives { get; set; }

        public string ETH0 { get; set; }

        public string Contact { get; set; }

        public string Version { get; set; }

        public DateTime UpdateDT { get; set; }
    }
}
