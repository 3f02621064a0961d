/*
 * Wraps one CoreScanner service session and turns the service's XML events into typed .NET events.
 * The constructor opens the session through StartNewSession, which records success in m_bOpened
 * and the static Valid, attaches the barcode, plug-and-play and image handlers, and runs the
 * plug-and-play handler once to fill the scanner list. Public commands check m_bOpened first and
 * return an empty result or false without a session. Barcodes pass through _onScanEvent, which
 * handles one at a time under a static lock, decodes the label in _onBarcodeEventSingle and raises
 * DataReceived. Plug-and-play events rebuild m_connScanners and bind the first scanner, which
 * EnableHIDKBPump targets. Dispose closes the session and nulls coreScanner, which Disposed
 * reports.
 */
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
        /// Static, so one counter spans every instance; it goes up by one only when a session opens
        /// successfully.
        /// </summary>
        private static int sessionID = 1;
        /// <summary>
        /// Static, so barcode handling is serialized across all BluetoothScanner instances, not
        /// just within one.
        /// </summary>
        private static readonly object barcodeTriggerLock = new object();
        /// <summary>
        /// Set once in the constructor through GetAppName's out parameter and passed to Open as the
        /// only requested type.
        /// </summary>
        private readonly int CoreScannerAppType;
        /// <summary>
        /// Static: the most recent StartNewSession of any instance overwrites it.
        /// </summary>
        private static bool m_Valid;
        private CoreScanner.CCoreScanner coreScanner;
        private bool[] m_aReservedTypes = new bool[65];
        private short[] m_aTypes = new short[0];
        /// <summary>
        /// Id of the first scanner after the latest plug-and-play refresh; an empty refresh leaves
        /// the previous value, and before any binding it is 0.
        /// </summary>
        private short m_boundScannerId;
        /// <summary>
        /// Gate checked by every service call; true only between a successful Open and EndSession.
        /// </summary>
        private bool m_bOpened = false;
        /// <summary>
        /// Replaced with a new list on each plug-and-play refresh rather than edited in place.
        /// </summary>
        private List<Scanner> m_connScanners;
        private DataReceivedHandler m_dataReceivedHandler;
        private string m_exceptionErrorStateDetected;
        private ParameterBarcodeEventHandler m_parameterBarcodeEventHandler;
        private PNPEventDelegate m_pnpDelegate;
        /// <summary>
        /// True only while _onScanEvent holds barcodeTriggerLock and is handing a barcode on.
        /// </summary>
        private bool FENDETOSendBarcodeParsingInProgress = false;
        private bool serverConnected = true;
        public static bool Valid
        {
            get => m_Valid;
            private set => m_Valid = value;
        }
        /// <summary>
        /// CoreScanner's command codes and answer status used here.
        /// </summary>
        private const int STATUS_SUCCESS = 0;
        private const int GET_PAIRING_BARCODE = 1005;
        private const int DEVICE_SWITCH_HOST_MODE = 6200;
        /// <summary>
        /// Takes the same lock _onScanEvent holds for the whole hand-off, so another thread waits
        /// until the barcode is handled and then reads false; code on the handling thread itself
        /// re-enters the lock and reads true.
        /// </summary>
        private bool isSelectionChangeBusy()
        {
            lock (barcodeTriggerLock)
                return FENDETOSendBarcodeParsingInProgress;
        }
        private void setSelectionChangeBusy(bool busy)
        {
            lock (barcodeTriggerLock)
                FENDETOSendBarcodeParsingInProgress = busy;
        }
        /// <summary>
        /// Opens a session with the CoreScanner service; where there is none, the scanner is not
        /// Valid and lists no scanners.
        /// </summary>
        public BluetoothScanner()
        {
            // Only the out parameter is kept; the returned name is discarded.
            GetAppName(out CoreScannerAppType);
            m_connScanners = new List<Scanner>();
            coreScanner = new CCoreScanner();
            // A failed open throws nothing here; callers must read Valid or expect empty results.
            StartNewSession();
        }
        /// <summary>
        /// The scanners the service lists, read from its XML answer.
        /// </summary>
        public List<ScannerDevice> GetConnectedScanners()
        {
            // Callers always get a list, empty when there is no session, the call fails or the XML
            // is empty.
            List<ScannerDevice> devices = new List<ScannerDevice>();
            if (!m_bOpened)
                return devices;
            short count;
            string outXml;
            int status;
            // The id buffer and count are not read afterwards; the device list is built only from
            // outXml.
            coreScanner.GetScanners(out count, new int[255], out outXml, out status);
            if (status != STATUS_SUCCESS || string.IsNullOrEmpty(outXml))
                return devices;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.LoadXml(outXml);
            // GetElementsByTagName searches the whole document, so scanner elements are found at
            // any depth.
            foreach (System.Xml.XmlNode node in document.GetElementsByTagName(Scanner.TAG_SCANNER))
            {
                int id;
                // A missing element or unparsable text leaves id at 0.
                int.TryParse(node[Scanner.TAG_SCANNER_ID]?.InnerText, out id);
                // Missing child elements become null fields; the scanner element's type attribute
                // is stored as the device's HostMode.
                devices.Add(new ScannerDevice(id, node[Scanner.TAG_SCANNER_MODELNUMBER]?.InnerText?.Trim(), node[Scanner.TAG_SCANNER_SERIALNUMBER]?.InnerText?.Trim(), node[Scanner.TAG_SCANNER_FW]?.InnerText?.Trim(), node.Attributes?[Scanner.TAG_SCANNER_TYPE]?.Value));
            }
            return devices;
        }
        /// <summary>
        /// Switches the bound scanner between keyboard emulation (HID) and the service's own mode;
        /// true when the scanner took it.
        /// </summary>
        public bool EnableHIDKBPump(bool enable)
        {
            if (!m_bOpened)
                return false;
            // For a bound id of 3 and enable true this builds
            // <inArgs><scannerID>3</scannerID><cmdArgs><arg-string>USBHIDKB</arg-string> followed
            // by two TRUE arg-bool values; false sends SNAPI instead.
            string inXml = "<inArgs><scannerID>" + m_boundScannerId + "</scannerID><cmdArgs><arg-string>" + (enable ? Scanner.TAG_SCANNER_HIDKB : Scanner.TAG_SCANNER_SNAPI) + "</arg-string><arg-bool>TRUE</arg-bool><arg-bool>TRUE</arg-bool></cmdArgs></inArgs>";
            string outXml;
            int status;
            coreScanner.ExecCommand(DEVICE_SWITCH_HOST_MODE, ref inXml, out outXml, out status);
            // Only the status decides the result; outXml is ignored.
            return status == STATUS_SUCCESS;
        }
        public void EnableHIDKeyboardPump(bool enable)
        {
            // Same command with the success flag dropped.
            EnableHIDKBPump(enable);
        }
        public event DataReceivedHandler DataReceived
        {
            add
            {
                m_dataReceivedHandler += value;
            }
            remove
            {
                m_dataReceivedHandler -= value;
            }
        }
        /// <summary>
        /// A barcode read: its text goes to DataReceived with the scanner that read it.
        /// </summary>
        private void _onDataReceivedEvent(short eventType, ref string scanData)
        {
            string scannerTypeName;
            int scannerId;
            _onBarcodeEventSingle(eventType, ref scanData, out scannerTypeName, out scannerId);
            // The id is matched as a string, so 5 matches "5"; an id not in the list, such as 0
            // from a failed parse, gets a new Scanner carrying only that id.
            Scanner scanner = m_connScanners.Find(s => s.ScannerID == scannerId.ToString()) ?? new Scanner { ScannerID = scannerId.ToString() };
            // Raised synchronously while _onScanEvent still holds the lock, so a slow subscriber
            // delays the next barcode.
            m_dataReceivedHandler?.Invoke(new ScanData(scanner, scanData));
        }
        public event ParameterBarcodeEventHandler OnParameterBarcodeEvent
        {
            add
            {
                m_parameterBarcodeEventHandler += value;
            }
            remove
            {
                m_parameterBarcodeEventHandler -= value;
            }
        }
        private void raiseOnParameterBarcodeEvent(Imaging.EditableBitmap bitmap)
        {
            m_parameterBarcodeEventHandler?.Invoke(bitmap);
        }
        /// <summary>
        /// A scanner was attached (event 0) or detached: the connected list is read again and
        /// reported.
        /// </summary>
        private void _onPNPEvent(short eventType, int scannerCount, short scannerType, ref object scannerIds, ref string pnpData)
        {
            // Only id, model and serial are copied; firmware and host mode are dropped, and the
            // event's own arguments are not read.
            m_connScanners = GetConnectedScanners().ConvertAll(device => new Scanner { ScannerID = device.ScannerID.ToString(), ModelNumber = device.ModelNumber, SerialNumber = device.SerialNumber });
            if (m_connScanners.Count > 0)
                m_boundScannerId = short.Parse(m_connScanners[0].ScannerID);
            // The first argument is true only for event type 0, which is also what StartNewSession
            // passes for its initial call.
            m_pnpDelegate?.Invoke(eventType == 0, m_connScanners);
        }
        public event PNPEventDelegate PNPEvent
        {
            add
            {
                m_pnpDelegate += value;
            }
            remove
            {
                m_pnpDelegate -= value;
            }
        }
        /// <summary>
        /// An image the scanner sent (the pairing barcode), as base-64 image bytes.
        /// </summary>
        private void _onImageEvent(short eventType, ref string imageData)
        {
            // A null or empty image is ignored and raises no event.
            if (string.IsNullOrEmpty(imageData))
                return;
            // Convert.FromBase64String throws FormatException if the data is not valid base-64.
            raiseOnParameterBarcodeEvent(new Imaging.EditableBitmap(Convert.FromBase64String(imageData)));
        }
        /// <summary>
        /// The session's barcode and video events are not subscribed (barcodes come one by one
        /// through _onScanEvent), so these have nothing to do.
        /// </summary>
        private void _onBarcodeEvent()
        {
        }
        private void _onVideoEvent()
        {
        }
        private static string GetAppName(out int appType)
        {
            // 1 asks the service for scanners of every type.
            appType = 1;
            // The returned name is not used by the constructor.
            return AppDomain.CurrentDomain.FriendlyName;
        }
        private void StartNewSession()
        {
            int status;
            coreScanner.Open(0, new short[] { (short)CoreScannerAppType }, 1, out status);
            // The open status drives three fields at once: m_bOpened, the static Valid and
            // serverConnected.
            m_bOpened = status == STATUS_SUCCESS;
            Valid = m_bOpened;
            serverConnected = m_bOpened;
            if (!m_bOpened)
            {
                // Kept as text with the numeric status appended; nothing is thrown.
                m_exceptionErrorStateDetected = "The scanner service is not available (" + status + ").";
                return;
            }
            sessionID++;
            // Handlers are attached only after a successful open; EndSession detaches the same
            // three.
            coreScanner.BarcodeEvent += _onScanEvent;
            coreScanner.PNPEvent += _onPNPEvent;
            coreScanner.ImageEvent += _onImageEvent;
            object ids = null;
            string pnpData = null;
            // A synthetic attach event fills m_connScanners and binds a scanner at once; PNPEvent
            // subscribers added after construction miss this first report and can call
            // GetConnectedScanners instead.
            _onPNPEvent(0, 0, 0, ref ids, ref pnpData);
        }
        private void EndSession()
        {
            // A session that never opened has no handlers to detach and nothing to close.
            if (!m_bOpened)
                return;
            coreScanner.BarcodeEvent -= _onScanEvent;
            coreScanner.PNPEvent -= _onPNPEvent;
            coreScanner.ImageEvent -= _onImageEvent;
            int status;
            // The close status is not checked; m_bOpened is cleared either way.
            coreScanner.Close(0, out status);
            m_bOpened = false;
        }
        /// <summary>
        /// One barcode at a time: a barcode arriving while the last is being handed on waits.
        /// </summary>
        private void _onScanEvent(short eventType, ref string scanData)
        {
            lock (barcodeTriggerLock)
            {
                // The finally block clears the flag even if a subscriber throws; the exception
                // still leaves the handler.
                FENDETOSendBarcodeParsingInProgress = true;
                try
                {
                    _onDataReceivedEvent(eventType, ref scanData);
                }
                finally
                {
                    FENDETOSendBarcodeParsingInProgress = false;
                }
            }
        }
        /// <summary>
        /// Asks the service for the barcode that pairs a scanner with this computer; it comes back
        /// through the image event.
        /// </summary>
        public void GetPairingBarcode()
        {
            if (!m_bOpened)
                return;
            string inXml = "<inArgs><cmdArgs><arg-int>0</arg-int></cmdArgs></inArgs>";
            string outXml;
            int status;
            // The status and outXml are not checked; the barcode image arrives later through
            // ImageEvent and is raised as OnParameterBarcodeEvent.
            coreScanner.ExecCommand(GET_PAIRING_BARCODE, ref inXml, out outXml, out status);
        }
        /// <summary>
        /// Both out parameters must be assigned on every path, including early returns.
        /// </summary>
        /// <summary>
        /// Reads the service's barcode XML: the scanner's id and model, and the label, whose bytes
        /// come as hex numbers ("0x31 0x32"), as text. scanData becomes that text.
        /// </summary>
        private void _onBarcodeEventSingle(int eventType, ref string scanData, out string scannerTypeName, out int scannerId)
        {
            scannerTypeName = null;
            scannerId = 0;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // LoadXml throws XmlException on malformed data; the out values already hold null and
            // 0 by then.
            document.LoadXml(scanData);
            int.TryParse(document.GetElementsByTagName(Scanner.TAG_SCANNER_ID).Item(0)?.InnerText, out scannerId);
            scannerTypeName = document.GetElementsByTagName(Scanner.TAG_SCANNER_MODELNUMBER).Item(0)?.InnerText?.Trim();
            // Without a datalabel element the label is empty and scanData ends as an empty string.
            string label = document.GetElementsByTagName("datalabel").Item(0)?.InnerText ?? string.Empty;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            // Each space-separated number becomes the char with that code: "0x31 0x32" gives 49
            // and 50, so "12"; Convert.ToInt32 with base 16 accepts the 0x prefix, and doubled
            // spaces are skipped.
            foreach (string hex in label.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                text.Append((char)Convert.ToInt32(hex, 16));
            scanData = text.ToString();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public bool Disposed
        { 
            // Becomes true once Dispose has nulled coreScanner.
            get => coreScanner == null;
        }
        protected void Dispose(bool disposing)
        {
            // A second Dispose returns here, so disposing twice is harmless.
            if (coreScanner == null)
                return;
            // EndSession uses coreScanner, so it must run before the field is cleared.
            EndSession();
            coreScanner = null;
        }
        /// <summary>
        /// Immutable pair of the scanner that read a barcode and its decoded text, passed to
        /// DataReceived.
        /// </summary>
        public struct ScanData
        {
            private readonly Scanner m_scanner;
            private readonly string m_barcodeData;
            public Scanner Scanner
            { 
                get => m_scanner;
            }
            public string BarcodeData
            { 
                get => m_barcodeData;
            }
            public ScanData(Scanner scannerUsed, string barcodeBarcodeData)
            {
                m_scanner = scannerUsed;
                m_barcodeData = barcodeBarcodeData;
            }
        }
        /// <summary>
        /// Observable description of one scanner; each property setter raises PropertyChanged only
        /// when the value actually changes.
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
                    propertyChanged -= value;
                }
                add
                {
                    propertyChanged += value;
                }
            }
            /// <summary>
            /// Element, attribute and host-mode names used when reading and building the service's
            /// XML.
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
                get => m_ScannerID;
                set => SetField(ref m_ScannerID, value, nameof(ScannerID));
            }
            public Guid UniqueID
            {
                get => m_UniqueID;
                set => SetField(ref m_UniqueID, value, nameof(UniqueID));
            }
            public string ModelNumber
            {
                get => m_ModelNumber;
                set => SetField(ref m_ModelNumber, value, nameof(ModelNumber));
            }
            public string SerialNumber
            {
                get => m_SerialNumber;
                set => SetField(ref m_SerialNumber, value, nameof(SerialNumber));
            }
            public bool Disabled
            {
                get => m_Disabled;
                set => SetField(ref m_Disabled, value, nameof(Disabled));
            }
            public bool AimOn
            {
                get => m_AimOn;
                set => SetField(ref m_AimOn, value, nameof(AimOn));
            }
            public bool TriggerPulled
            {
                get => m_TriggerPulled;
                set => SetField(ref m_TriggerPulled, value, nameof(TriggerPulled));
            }
            private void NotifyPropertyChanged(string propertyName)
            {
                propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            private void SetField<T>(ref T field, T value, string propertyName)
            {
                // Uses the type's default equality, so setting ScannerID from "5" to "5" raises no
                // event.
                if (EqualityComparer<T>.Default.Equals(field, value))
                    return;
                field = value;
                NotifyPropertyChanged(propertyName);
            }
            public Scanner()
            {
            }
        }
    }
}
