// Stands in for the Zebra (Motorola) CoreScanner SDK COM interop, not served here: the scanner object. There is no
// CoreScanner service here: opening it fails with an error status and no scanner ever reports.
using System;

namespace CoreScanner
{
    public delegate void _ICoreScannerEvents_BarcodeEventEventHandler(short eventType, ref string pscanData);

    public delegate void _ICoreScannerEvents_PNPEventEventHandler(short eventType, ref string ppnpData);

    public class CCoreScanner
    {
        public event _ICoreScannerEvents_BarcodeEventEventHandler BarcodeEvent;

        public event _ICoreScannerEvents_PNPEventEventHandler PNPEvent;

        /// <summary>Status 1 (failure): there is no CoreScanner service here.</summary>
        public void Open(int appHandle, short[] sfScannerTypes, short lScannerTypes, out int status) { status = 1; }

        public void Close(int appHandle, out int status) { status = 0; }

        public void GetScanners(out short numberOfScanners, int[] sfScannerIDList, out string outXML, out int status)
        {
            numberOfScanners = 0;
            outXML = "<scanners/>";
            status = 0;
        }

        public void ExecCommand(int opcode, ref string inXML, out string outXML, out int status)
        {
            outXML = string.Empty;
            status = 1;
        }
    }
}
