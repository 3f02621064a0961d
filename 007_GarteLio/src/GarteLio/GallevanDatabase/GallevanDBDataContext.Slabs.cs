using System.Data.Entity;

namespace GarteLio.GallevanDatabase
{
    public partial class GallevanDBDataContext
    {
        /// <summary>
        /// Which scans saw which slab (Inventory.ScanSlab).
        /// </summary>
        public virtual DbSet<ScanSlab> Scan_Slabs { get; set; }
    }
}
