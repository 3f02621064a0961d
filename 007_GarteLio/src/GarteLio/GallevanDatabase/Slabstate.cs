using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// A status a slab or layout can take; the one marked Default is given to new ones.
    /// </summary>
    [Table("Slabstates")]
    public class Slabstate
    {
        [Key, StringLength(64)]
        public string SlabtributeDefinitionID { get; set; }

        public bool Default { get; set; }
    }
}
