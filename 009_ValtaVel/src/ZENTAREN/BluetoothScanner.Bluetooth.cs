namespace ZENTAREN
{
    using System;
    using Imaging;
    using NWDState;
    using NWDState.Bluetooth;

    /// <summary>
    /// The Bluetooth service of the scanner: the digitizer set-up it is programmed with, the photos it scans and its
    /// connection state. The scanner device is a host: with no device, no photo and no connection change ever
    /// arrive.
    /// </summary>
    public partial class BluetoothScanner
    {
        public DigitizerSetup Digitizer { get; set; }

        public event EventHandler<EditableBitmap> ScannedPhoto;

        public event EventHandler<ConnectionStatus> ConnectionStatusChanged;

        /// <summary>
        /// Asks the scanner for photos (or stops asking).
        /// </summary>
        public void ScanPhotoRequest(bool request)
        {
        }

        public void EndBluetoothService()
        {
        }
    }
}
