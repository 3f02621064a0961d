/*
 * Holds one barcode scan: its time, the inventory ID that was read and the slab Guid it maps to.
 */
using System;

namespace GarteLio
{
    public class BarcodeScan
    {
        private DateTime _timestamp;
        private string _inventoryID;
        private Guid _slabID;

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        /// <summary>
        /// ScannerChange reads this for its equality and hash code, so this value decides whether
        /// two changes count as the same.
        /// </summary>
        public string InventoryID
        {
            get { return _inventoryID; }
            set { _inventoryID = value; }
        }
        public Guid SlabID
        {
            get { return _slabID; }
            set { _slabID = value; }
        }
    }
}
