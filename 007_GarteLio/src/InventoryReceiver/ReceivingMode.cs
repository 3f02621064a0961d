namespace InventoryReceiver
{
    /// <summary>
    /// Defines operating modes of InventoryReceiver
    /// </summary>
    public enum ReceivingMode
    {
        /// <summary>
        /// Operated manually by user
        /// </summary>
        ManualEntry = 0,

        /// <summary>
        /// Operated by purchase orders
        /// </summary>
        ByPurchaseOrder = 1
    }
}
