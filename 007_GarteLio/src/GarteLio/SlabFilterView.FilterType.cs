namespace GarteLio
{
    public sealed partial class SlabFilterView
    {
        public enum FilterType
        {
            SlabManagement,
            Inventory,
            Internal,
            StockManagement,
        }
    }
}
