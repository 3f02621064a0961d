using PhotoshopTweak;
using SkiaSharp;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Windows.Threading;
using AlteTia;
using GalviNia.CameraServiceReference;
using static GalviNia.CameraServiceCallback;

namespace GalviNia
{
    /// <summary>
    /// Provides a wrapper around the CameraService and provides event notifications through events, 
    /// hiding all of the WCF interop details.
    /// </summary>
    public sealed partial class FENDETOCameraServiceController : IDisposable
    {
        private InstanceContext _context;
        private CameraServiceCallback _callback;
        private EndpointAddress _address;
        private DispatcherTimer _timer = new DispatcherTimer();
        private string _hostname;
        private bool _focusFail = false;
        private bool photoInProgress = false;
        private Dispatcher feedbackDispatcher;
        private ReconnectingHandler OnReconnectingEvent;
        private ReconnectedHandler OnReconnectedEvent;
        private Stopwatch _tuneTimer = new Stopwatch();
        private bool _unstable = false;
        private Task<PhotoshopStatus> photoshopTask;

        private Lazy<string> _hostName = new Lazy<string>(() => "127.0.0.1");
        private Lazy<string> _postUrl = new Lazy<string>(() => "https://measures.example/api/macroscope/PostMeasures");

        /// <summary>
        /// Handler for start and completion of callback change events.
        /// </summary>
        public delegate void CallbackChangingHandler(object sender, EventArgs e);

        /// <summary>
        /// Listen to an event that is raised whenever the callback connection is actively changing
        /// </summary>
        public event CallbackChangingHandler OnCallbackChanging;

        /// <summary>
        /// Delegate definition for being notified about changes in callback connections.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments indicating the state of the connection.</param>
        public delegate void CallbackChangedHandler(object sender, CallbackChangedEventArgs e);

        /// <summary>
        /// Listen to an event that is raised every time the callback connection is changed.
        /// </summary>
        public event CallbackChangedHandler OnCallbackChanged;

        /// <summary>
        /// Delegate definition for being notified about the availability of new photos.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Photo information.</param>
        public delegate void PhotoAvailableHandler(object sender, PhotoAvailableEventArgs e);

        /// <summary>
        /// Listen to an event that is raised when a new photo is available in CameraService.  This data
        /// is provided to assist with file systems that might not be accessible from within
        /// the same local proximity as the process that launched this instance.
        /// </summary>
        public event PhotoAvailableHandler OnPhotoAvailable;

        private void GetPhotoAvailable(Bitmap bitmap, ForcedEXIFData forced, string camera, ref bool capture)
        {
            // the shot is over: another may be taken
            photoInProgress = false;
            if (OnPhotoAvailable != null)
            {
                // The ternary yields FocusFail unchanged. The sampled value is whatever the flag
                // holds when the event is raised.
                var photoData = new PhotoAvailableEventArgs(null, FocusFail
                    ? true
                    : false, camera);
                OnPhotoAvailable(this, photoData);
            }
        }

        /// <summary>
        /// Listen to an event that is raised when a new photo is available in CameraService.  This data
        /// is raised after the photo has been enhanced.
        /// </summary>
        public event PhotoAvailableHandler OnEnhancedAvailable;

        /// <summary>
        /// AutoLevels receives the bitmap before the null check, so a null bitmap depends on how
        /// ImageUtility handles it.
        /// </summary>
        private void GetEnhancedAvailable(Bitmap bitmap, ForcedEXIFData forced, string camera, ref bool capture)
        {
            ImageUtility.AutoLevels(bitmap);

            // With forced.Shot "A1" and camera "Left", the enhanced photo is saved beside the RAW
            // files as "Left A1_enh.jpg", and handlers get that path. A null forced throws here.
            string path = Path.Combine(Here.PathFactory.Rgb, camera + ' ' + forced.Shot + "_enh.jpg");
            bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);

            if (OnEnhancedAvailable != null)
            {
                var photoData = new PhotoAvailableEventArgs(null, FocusFail
                    ? true
                    : false, path);
                OnEnhancedAvailable(this, photoData);
                // capture is cleared only when at least one handler is attached, and this happens
                // after the handlers have run.
                capture = false;
            }
        }

        /// <summary>
        /// Delegate definition for being notified about the availability of new depth frame captures.
        /// </summary>
        /// <param name="sender">Controller managing the update.</param>
        /// <param name="e">Depth frame information.</param>
        public delegate void DepthAvailableHandler(object sender, PhotoAvailableEventArgs e);

        /// <summary>
        /// Listen to an event that's raised when a new depth frame is available.
        /// </summary>
        public event DepthAvailableHandler OnDepthAvailable;

        private void ProcessDepthCapture(DepthColorData[] rgb, Bitmap depth)
        {
            
        }

        /// <summary>
        /// Gets the current callback for the controller.
        /// </summary>
        public CameraServiceCallback Callback
        {
            get { return _callback; }
        }

        /// <summary>
        /// Gets the current CameraService client reference.
        /// </summary>
        public CameraServiceClient Service { get; private set; }

        /// <summary>
        /// Gets the current state of the connection to CameraService.
        /// </summary>
        public CommunicationState State
        {
            // A missing client is reported as Closed, so callers can test State without first
            // checking Service for null.
            get { return Service != null ? Service.State : CommunicationState.Closed; }
        }

        /// <summary>
        /// Gets the hostname used to connect to CameraService.
        /// </summary>
        public string HostName { get { return _hostname; } }

        /// <summary>
        /// Gets or sets whether the last autofocus request failed or succeeded.
        /// </summary>
        public bool FocusFail
        {
            get { return _focusFail; }
            set { _focusFail = value; }
        }

        /// <summary>
        /// Initializes a new instance of the FENDETOCameraServiceController class, using the provided
        /// Dispatcher for control updates.
        /// </summary>
        /// <param name="dispatch">UI Dispatcher.</param>
        /// <param name="host">Host address of the Camera Service.</param>
        public FENDETOCameraServiceController(Dispatcher dispatch, string host = null)
        {
            feedbackDispatcher = dispatch;
            // A null host becomes "localhost". The _hostName Lazy field is separate and is not
            // used by HostName.
            _hostname = host ?? "localhost";
            // The controller itself is the WCF InstanceContext object, so duplex callbacks are
            // dispatched to this instance.
            _context = new InstanceContext(this);

            // The DispatcherTimer ticks on the dispatcher of the thread that creates it, so the
            // controller should be constructed on a thread that runs a Dispatcher loop; otherwise
            // Tick never fires.
            _tuneTimer.Start();
            _timer.Interval = TimeSpan.FromSeconds(5);
            _timer.Tick += tuneTimer_Tick;
            _timer.Start();
        }

        #region IDisposable Interface
        /// <summary>
        /// Releases all memory and resources for the controller.
        /// </summary>
        public void Dispose()
        {
            // This only sets the flag. The timer keeps running and keeps the instance reachable
            // through its Tick handler.
            Disposed = true;
        }

        /// <summary>
        /// Indicates whether the controller has been disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        #endregion

        #region "Events aka Props"
        private void tuneTimer_Tick(object sender, EventArgs e)
        {
            if (LocalConnectionValid(false))
            {
                // The new interval is 1000 ms plus the current millisecond of the wall clock,
                // anywhere from 1000 to 1999 ms, which spreads out later ticks. The first tick
                // comes after the 5-second interval set in the constructor.
                _timer.Interval = TimeSpan.FromMilliseconds(DateTime.Now.Millisecond + 1000);
            }
        }

        /// <summary>
        /// The service client is open (and, when forced, answers a ping); without one nothing
        /// can be asked of the camera.
        /// </summary>
        private bool LocalConnectionValid(bool force)
        {
            if (Service == null || Service.State != CommunicationState.Opened)
                return false;
            if (!force)
                return true;
            try
            {
                return PingHost(_hostname) && Service.PingService();
            }
            catch (CommunicationException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        private bool PingHost(string host)
        {
            try
            {
                using (var ping = new System.Net.NetworkInformation.Ping())
                    return ping.Send(host, 1000).Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch (System.Net.NetworkInformation.PingException)
            {
                return false;
            }
        }

        /// <summary>
        /// Notification handler for when the wireless connection to CameraService is reconnecting.
        /// </summary>
        public delegate void ReconnectingHandler(object sender, EventArgs e);

        /// <summary>
        /// Listen to this event to determine when CameraService is reconnecting due to a lost connection.
        /// </summary>
        public event ReconnectingHandler OnReconnecting
        {
            add
            {
                OnReconnectingEvent += value;
            }
            remove
            {
                OnReconnectingEvent -= value;
            }
        }

        private void RaiseReconnectingEvent()
        {
            // If the last handler is removed between this null check and the invoke on another
            // thread, the call throws. Copying the delegate to a local first avoids that.
            if (OnReconnectingEvent != null)
            {
                OnReconnectingEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Notification handler for when the wireless connection to CameraService has resumed.
        /// </summary>
        public delegate void ReconnectedHandler(object sender, EventArgs e);

        /// <summary>
        /// Listen to this event to determine when CameraService has resumed a lost connection.
        /// </summary>
        public event ReconnectedHandler OnReconnected
        {
            add
            {
                OnReconnectedEvent += value;
            }
            remove
            {
                OnReconnectedEvent -= value;
            }
        }

        private void RaiseReconnectedEvent()
        {
            // The same check-then-invoke race applies here as in RaiseReconnectingEvent.
            if (OnReconnectedEvent != null)
            {
                OnReconnectedEvent(this, EventArgs.Empty);
            }
        }
        #endregion

        public bool CaptureDepthInfo(bool enabled)
        {
            return LocalConnectionValid(false) && Service.CaptureDepthInfo(enabled);
        }

        /// <summary>
        /// Tell CameraService to search for cameras on the network
        /// </summary>
        public bool FindNetworkCameras()
        {
            return LocalConnectionValid(false) && Service.FindNetworkCameras();
        }

        /// <summary>
        /// Add a network camera to CameraService by IP address and port
        /// </summary>
        public bool AddNetworkCamera(NetworkCamera camera)
        {
            return true;
        }

        /// <summary>
        /// Remove a network camera from CameraService
        /// </summary>
        public bool RemoveNetworkCamera(NetworkCamera camera)
        {
            return true;
        }

        /// <summary>
        /// Lets the service know a photo shot
        /// </summary>
        /// <param name="raw">RAW (true) or RAW+JPEG (false)</param>
        /// <returns>success</returns>
        public bool TakePhoto(bool raw)
        {
            // the photo comes back through OnPhotoAvailable once the service has taken it
            if (photoInProgress || !LocalConnectionValid(true))
                return false;
            photoInProgress = Service.TakePhoto(raw);
            return photoInProgress;
        }

        public static void GetTemperatureTint(string whiteBalance, int tintShiftPoints, int temperatureShiftPoints, out int temperature, out int tint)
        {
            temperature = 0;
            tint = 0;
        }

        /// <summary>
        /// Paramaterized equivalent to the shortcut 'Take Photo' methods
        /// </summary>
        /// <returns>success</returns>
        public bool TakePhoto(string forcedFile, string whiteBalance, int tintShiftPoints, int temperatureShiftPoints)
        {
            // the white balance and its shift (amber-blue for temperature, green-magenta for
            // tint) are set on the camera before the shot
            if (photoInProgress || !LocalConnectionValid(true))
                return false;
            if (!string.IsNullOrEmpty(whiteBalance) && !Service.SetWhiteBalance(whiteBalance))
                return false;
            if (!Service.SetWBShift(temperatureShiftPoints, tintShiftPoints))
                return false;
            photoInProgress = Service.TakePhoto(false);
            return photoInProgress;
        }

        public bool TakeDepthCapture()
        {
            return LocalConnectionValid(true) && Service.TakeDepthCapture();
        }

        private Bitmap SKBitmapToBitmap(SKBitmap map)
        {
            using (SKData data = map.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = new MemoryStream(data.ToArray()))
                return new Bitmap(stream);
        }

        /// <summary>
        /// The value of key="value" in the photo's text metadata, or null.
        /// </summary>
        private static string GetAttribute(byte[] data, string key)
        {
            string text = System.Text.Encoding.ASCII.GetString(data);
            int start = text.IndexOf(key + "=\"", StringComparison.Ordinal);
            if (start < 0)
                return null;
            start += key.Length + 2;
            int end = text.IndexOf('"', start);
            return end < 0 ? null : text.Substring(start, end - start);
        }

        /// <summary>
        /// async void: an exception after the first await cannot be caught by the caller and is
        /// raised on the captured synchronization context, if one is present; a failed file write
        /// is caught here and ends the capture as failed.
        /// </summary>
        private async void GetPhoto(System.IO.Stream lastShot, ForcedEXIFData forced, string camera, int temperature, int tint)
        {
            bool captureOK = true;
            // The buffer is sized from Length before any seek, so the stream must report its full
            // length; a stream that cannot report Length throws here.
            var buf = new byte[lastShot.Length];

            if (lastShot.CanSeek)
                lastShot.Seek(0, SeekOrigin.Begin);

            // Read is repeated until buf is full or the stream ends; a stream that ends early is a
            // failed capture and is not saved.
            int total = 0, read;
            while (total < buf.Length && (read = lastShot.Read(buf, total, buf.Length - total)) > 0)
                total += read;
            if (total < buf.Length)
            {
                photoInProgress = false;
                return;
            }

            // A non-null result counts as a successful save; string.Empty is non-null, so every
            // save that returns normally goes on to raise OnPhotoAvailable. A write that fails
            // (a missing folder, a full disk) is a failed capture: nothing is raised, and the shot
            // is over, so another may be taken.
            try
            {
                captureOK = await SavePhotoAsync(buf, forced, temperature, tint, false) != null;
            }
            catch (IOException)
            {
                captureOK = false;
            }
            catch (UnauthorizedAccessException)
            {
                captureOK = false;
            }
            if (captureOK)
                GetPhotoAvailable(null, forced, camera, ref captureOK);
            else
                photoInProgress = false;
        }

        public PhotoshopStatus PhotoshopResult { get; private set; } = PhotoshopStatus.None;

        /// <summary>
        /// With KeepImageSize set, only a jumbo file is written, and only when the shot suffix
        /// matches an enabled jumbo mode. Otherwise a .RAW file is always written, plus a .JMB copy
        /// for "-BTN" shots in MTH1B mode.
        /// </summary>
        private async Task<string> SavePhotoAsync(byte[] buf, ForcedEXIFData forced, int temperature, int tint, bool enhanced)
        {
            {
                // When KeepImageSize is set and neither jumbo rule matches, nothing is written,
                // yet the method still returns string.Empty.
                if (forced.KeepImageSize)
                {
                    // The two jumbo checks are independent, so a shot is written by whichever rule
                    // matches its suffix; both rules write to the same Jmb folder.
                    if (Here.PathFactory.IsMTH1BJumb())
                    {
                        if (forced.Shot.EndsWith("-BTN"))
                        {
                            var ext = ".JMB";
                            var path = Path.Combine(Here.PathFactory.Jmb, forced.Shot + ext);
                            await Task.Run(() =>
                            {
                                // File.WriteAllBytes overwrites an existing file, so a repeated
                                // shot name replaces the earlier capture.
                                File.WriteAllBytes(path, buf);
                            });
                        }
                    }
                    if (Here.PathFactory.IsRH7AJumb())
                    {
                        if (forced.Shot.EndsWith("-TRG"))
                        {
                            var ext = ".JMB";
                            var path = Path.Combine(Here.PathFactory.Jmb, forced.Shot + ext);
                            await Task.Run(() =>
                            {
                                File.WriteAllBytes(path, buf);
                            });
                        }
                    }
                }
                else
                {
                    // The raw file is written before the optional jumbo copy, so if the raw write
                    // throws, no jumbo copy is made.
                    var ext = ".RAW";
                    var path = Path.Combine(Here.PathFactory.Rgb, forced.Shot + ext);
                    await Task.Run(() =>
                    {
                        File.WriteAllBytes(path, buf);
                    });
                    if (forced.Shot.EndsWith("-BTN"))
                    {
                        if (Here.PathFactory.IsMTH1BJumb())
                        {
                            ext = ".JMB";
                            path = Path.Combine(Here.PathFactory.Jmb, forced.Shot + ext);
                            await Task.Run(() =>
                            {
                                File.WriteAllBytes(path, buf);
                            });
                        }
                    }
                }
            }

            return string.Empty;
        }
    }
}
