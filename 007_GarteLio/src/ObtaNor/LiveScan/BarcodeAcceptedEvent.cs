using System;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Event raised when LiveScanModel confirms barcode acceptance to TrayController
    /// </summary>
    public class BarcodeAcceptedEvent
    {
        public string Barcode { get; set; }
        public string Location { get; set; }
        public bool IsLocation { get; set; }
        /// <summary>
        /// Nothing here fills the timestamp. The code that raises the event must set it.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public bool ManualEntry { get; set; }
    }
}
