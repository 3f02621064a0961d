/*
 * Read-only record of one scanner as the service lists it. Fields are set only by the internal
 * constructors, so code outside the assembly can read instances but not create them. The
 * three-argument constructor leaves FirmwareName and HostMode null;
 * BluetoothScanner.GetConnectedScanners uses the five-argument form and passes the scanner
 * element's type attribute as HostMode.
 */
namespace ZENTAREN
{
    public class ScannerDevice
    {
        private int m_ScannerID;
        private string m_ModelNumber;
        private string m_SerialNumber;
        private string m_FirmwareName;
        private string m_HostMode;

        public string FirmwareName
        { 
            get => m_FirmwareName;
        }
        public string HostMode
        { 
            get => m_HostMode;
        }
        public string ModelNumber
        { 
            get => m_ModelNumber;
        }
        public int ScannerID
        { 
            get => m_ScannerID;
        }
        public string SerialNumber
        { 
            get => m_SerialNumber;
        }
        internal ScannerDevice(int scannerID, string modelNumber, string serialNumber)
        {
            m_ScannerID = scannerID;
            m_ModelNumber = modelNumber;
            m_SerialNumber = serialNumber;
        }
        internal ScannerDevice(int scannerID, string modelNumber, string serialNumber, string firmwareName, string hostMode)
        {
            m_ScannerID = scannerID;
            m_ModelNumber = modelNumber;
            m_SerialNumber = serialNumber;
            m_FirmwareName = firmwareName;
            m_HostMode = hostMode;
        }
    }
}
