using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// A place where slabs are stored, under the entity (site) it belongs to.
    /// </summary>
    [Table("StorageLocations")]
    public class StorageLocation
    {
        [Key, Column(Order = 0), StringLength(64)]
        public string Entity { get; set; }

        [Key, Column(Order = 1), StringLength(64)]
        public string StorageID { get; set; }
    }
}
