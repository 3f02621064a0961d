using System;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Information about an unsynced scan
    /// </summary>
    public class UnsyncedScanInfo
    {
        /// <summary>
        /// Plain data holder with no validation, so any field may be null or empty.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public string Barcode { get; set; }
        public string Location { get; set; }
        public string ScanType { get; set; }
    }
}
