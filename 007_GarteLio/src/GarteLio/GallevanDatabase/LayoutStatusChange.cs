using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// One row per allowed layout transition: moving from StateFrom to StateTo gives the slab the
    /// state in SlabStateResult.
    /// </summary>
    [Table("LayoutStatusChange")]
    public class LayoutStatusChange
    {
        public LayoutStatusChange()
        {
        }

        public Guid LayoutStatusChangeID { get; set; }

        /// <summary>
        /// All three state names are required and limited to 32 characters.
        /// </summary>
        [Required]
        [StringLength(32)]
        public string StateFrom { get; set; }

        [Required]
        [StringLength(32)]
        public string StateTo { get; set; }

        [Required]
        [StringLength(32)]
        public string SlabStateResult { get; set; }
    }
}
