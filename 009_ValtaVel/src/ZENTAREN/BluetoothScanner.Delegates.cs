namespace ZENTAREN
{
    using System.Collections.Generic;

    public partial class BluetoothScanner
    {
        /// <summary>
        /// A barcode read by a scanner.
        /// </summary>
        public delegate void DataReceivedHandler(ScanData scanData);

        /// <summary>
        /// A parameter barcode's image.
        /// </summary>
        public delegate void ParameterBarcodeEventHandler(Imaging.EditableBitmap bitmap);

        /// <summary>
        /// Scanners plugged in or removed; scanners holds the ones connected now.
        /// </summary>
        public delegate void PNPEventDelegate(bool connected, List<Scanner> scanners);
    }
}
