namespace ZENTAREN
{
    using System;
    using System.Collections.Generic;
    using System.Timers;
    using System.Windows;
    using CoreScanner;
    using System.ComponentModel;

    /// <summary>
    /// This is the Parameter Barcode Scanner class.
    /// </summary>
    public partial class BluetoothScanner : IDisposable
    {
        /// <summary>
        /// Static, so one session counter is shared by every instance, and it starts at 1, not 0.
        /// </summary>
        private static int sessionID = 1;
        /// <summary>
        /// Static, so one lock object is shared by every instance; code that locks on it excludes
        /// all instances at once, not just its own.
        /// </summary>
        private static readonly object barcodeTriggerLock = new object();
        private readonly int CoreScannerAppType;
        private static bool m_Valid;
        private CoreScanner.CCoreScanner coreScanner;
        /// <summary>
        /// Holds 65 flags, so valid indexes run from 0 through 64; all start false.
        /// </summary>
        private bool[] m_aReservedTypes = new bool[65];
        /// <summary>
        /// Starts as an empty array rather than null, so it can be enumerated or measured before
        /// any types are set.
        /// </summary>
        private short[] m_aTypes = new short[0];
        private short m_boundScannerId;
        private bool m_bOpened = false;
        /// <summary>
        /// Not initialised here, so it stays null until assigned.
        /// </summary>
        private List<Scanner> m_connScanners;
        private DataReceivedHandler m_dataReceivedHandler;
        private string m_exceptionErrorStateDetected;
        private ParameterBarcodeEventHandler m_parameterBarcodeEventHandler;
        private PNPEventDelegate m_pnpDelegate;
        private bool FENDETOSendBarcodeParsingInProgress = false;
        private bool serverConnected = true;
        public static bool Valid
        {
            get => true;
            private set => m_Valid = value;
        }
        private bool isSelectionChangeBusy()
        {
            return true;
        }
        private void setSelectionChangeBusy(bool busy)
        {
        }
        public BluetoothScanner()
        {
        }
        public List<ScannerDevice> GetConnectedScanners()
        {
            return null;
        }
        public bool EnableHIDKBPump(bool enable)
        {
            return true;
        }
        public void EnableHIDKeyboardPump(bool enable)
        {
        }
        /// <summary>
        /// These custom add and remove accessors replace the compiler-generated backing field, so
        /// every subscribe and unsubscribe goes through these bodies.
        /// </summary>
        public event DataReceivedHandler DataReceived
        {
            add
            {
            }
            remove
            {
            }
        }
        private void _onDataReceivedEvent(short eventType, ref string scanData)
        {
        }
        public event ParameterBarcodeEventHandler OnParameterBarcodeEvent
        {
            add
            {
            }
            remove
            {
            }
        }
        private void raiseOnParameterBarcodeEvent(Imaging.EditableBitmap bitmap)
        {
        }
        private void _onPNPEvent(short eventType, int scannerCount, short scannerType, ref object scannerIds, ref string pnpData)
        {
        }
        public event PNPEventDelegate PNPEvent
        {
            add
            {
            }
            remove
            {
            }
        }
        private void _onImageEvent(short eventType, ref string imageData)
        {
        }
        private void _onBarcodeEvent()
        {
        }
        private void _onVideoEvent()
        {
        }
        /// <summary>
        /// appType is an out parameter, so every return path must assign it before returning.
        /// </summary>
        private static string GetAppName(out int appType)
        {
            appType = 0;
            return null;
        }
        private void StartNewSession()
        {
            return;
        }
        private void EndSession()
        {
        }
        private void _onScanEvent(short eventType, ref string scanData)
        {
        }
        public void GetPairingBarcode()
        {
        }
        /// <summary>
        /// Both out parameters must be assigned on every path, including early returns.
        /// </summary>
        private void _onBarcodeEventSingle(int eventType, ref string scanData, out string scannerTypeName, out int scannerId)
        {
            scannerTypeName = null;
            scannerId = 0;
        }
        public void Dispose()
        {
        }
        public bool Disposed
        { 
            get => true;
        }
        protected void Dispose(bool disposing)
        {
            return;
        }
        /// <summary>
        /// Immutable value type: both fields are readonly and can be set only in the constructor.
        /// </summary>
        public struct ScanData
        {
            private readonly Scanner m_scanner;
            private readonly string m_barcodeData;
            public Scanner Scanner
            { 
                get => null;
            }
            public string BarcodeData
            { 
                get => null;
            }
            public ScanData(Scanner scannerUsed, string barcodeBarcodeData)
            {
                m_scanner = null;
                m_barcodeData = null;
            }
        }
        /// <summary>
        /// Implements INotifyPropertyChanged so that listeners can be told when a property value
        /// changes.
        /// </summary>
        public class Scanner : INotifyPropertyChanged
        {
            private PropertyChangedEventHandler propertyChanged;
            private string m_ScannerID;
            private Guid m_UniqueID;
            private string m_SerialNumber;
            private string m_ModelNumber;
            private bool m_Disabled;
            private bool m_AimOn;
            private bool m_TriggerPulled;
            public event PropertyChangedEventHandler PropertyChanged
            { 
                remove
                {
                }
                add
                {
                }
            }
            /// <summary>
            /// These are compile-time constants, so their values are copied into each calling
            /// assembly; changing one means rebuilding every assembly that reads it.
            /// </summary>
            public const string TAG_SCANNER_ID = "scannerID";
            public const string TAG_SCANNER_TYPE = "type";
            public const string TAG_SCANNER_SERIALNUMBER = "serialnumber";
            public const string TAG_SCANNER_MODELNUMBER = "modelnumber";
            public const string TAG_SCANNER_GUID = "GUID";
            public const string TAG_SCANNER_PORT = "port";
            public const string TAG_SCANNER_VID = "VID";
            public const string TAG_SCANNER_PID = "PID";
            public const string TAG_SCANNER_DOM = "DoM";
            public const string TAG_SCANNER_FW = "firmware";
            public const string TAG_SCANNER = "scanner";
            public const string TAG_SCANNER_SNAPI = "SNAPI";
            public const string TAG_SCANNER_SSI = "SSI";
            public const string TAG_SCANNER_NIXMODB = "NIXMODB";
            public const string TAG_SCANNER_IBMHID = "USBIBMHID";
            public const string TAG_SCANNER_HIDKB = "USBHIDKB";
            public const string TAG_SCANNER_IMBTT = "USBIBMTT";
            public const string TAG_SCALE_IBM = "USBIBMSCALE";
            public string ScannerID
            {
                get => null;
                set => m_ScannerID = value;
            }
            public Guid UniqueID
            {
                get => default(Guid);
                set => m_UniqueID = value;
            }
            public string ModelNumber
            {
                get => null;
                set => m_ModelNumber = value;
            }
            public string SerialNumber
            {
                get => null;
                set => m_SerialNumber = value;
            }
            public bool Disabled
            {
                get => true;
                set => m_Disabled = value;
            }
            public bool AimOn
            {
                get => true;
                set => m_AimOn = value;
            }
            public bool TriggerPulled
            {
                get => true;
                set => m_TriggerPulled = value;
            }
            private void NotifyPropertyChanged(string propertyName)
            {
            }
            public Scanner()
            {
            }
        }
    }
}
