using System.Data;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Typed data set of the stored procedures' result sets.
    /// </summary>
    public partial class DataFendeto : DataSet
    {
        /// <summary>
        /// The rows ReceiveInventoryByPurchaseOrder returns; its columns come from the result set it is loaded from.
        /// </summary>
        public class ReceiveInventoryByPurchaseOrderDataTable : DataTable
        {
            public ReceiveInventoryByPurchaseOrderDataTable() : base("ReceiveInventoryByPurchaseOrder")
            {
            }
        }
    }
}
