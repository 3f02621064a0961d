namespace ObtaNor.LiveScan
{
    /// <summary>
    /// What the inventory count's export reads of a change: the scanned and expected sizes (mm) and
    /// how the slab came into the count.
    /// </summary>
    public partial class SlabChangeViewModel
    {
        /// <summary>
        /// The scanned slab's size; zero while the scan carries none.
        /// </summary>
        public SlabDimensions Slab { get; set; } = new SlabDimensions();

        /// <summary>
        /// The size the view's record expects.
        /// </summary>
        public SlabDimensions Expected { get; set; } = new SlabDimensions();

        public InventorySource TransactionSource { get; set; } = InventorySource.Block;
    }
}
