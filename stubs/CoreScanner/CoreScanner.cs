// Stands in for the Zebra (Motorola) CoreScanner SDK COM interop, not served here: the scanner object the barcode
// scanner holds and the calls and events it uses. There is no CoreScanner service here: Open answers failure, no
// scanner is ever listed, every command fails and no event is raised.
namespace CoreScanner
{
    public delegate void _ICoreScannerEvents_BarcodeEventEventHandler(short eventType, ref string pscanData);

    public delegate void _ICoreScannerEvents_PNPEventEventHandler(short eventType, int scannerCount, short scannerType, ref object scannerIds, ref string ppnpData);

    public delegate void _ICoreScannerEvents_ImageEventEventHandler(short eventType, ref string imageData);

    public class CCoreScanner
    {
        /// <summary>The status the service answers when it is not there.</summary>
        public const int StatusNoService = 1;

        public event _ICoreScannerEvents_BarcodeEventEventHandler BarcodeEvent { add { } remove { } }

        public event _ICoreScannerEvents_PNPEventEventHandler PNPEvent { add { } remove { } }

        public event _ICoreScannerEvents_ImageEventEventHandler ImageEvent { add { } remove { } }

        public void Open(int appHandle, short[] sfScannerTypesArray, short sfNumberOfScannerTypes, out int status) { status = StatusNoService; }

        public void Close(int appHandle, out int status) { status = StatusNoService; }

        public void GetScanners(out short numberOfScanners, int[] sfScannerIDList, out string outXml, out int status)
        {
            numberOfScanners = 0;
            outXml = "<scanners></scanners>";
            status = StatusNoService;
        }

        public void ExecCommand(int opcode, ref string inXml, out string outXml, out int status)
        {
            outXml = string.Empty;
            status = StatusNoService;
        }
    }
}
