/*
 * A view model for finding network camera hosts and cameras, testing a camera and choosing which
 * cameras to keep. Init builds the collections and commands, creates the service controller,
 * publishes it in the IoC bindings, subscribes to application and controller events, sets the host
 * address and restores saved cameras. Controller status reaches ControllerStatus through two
 * routes: ControllerStatusHandler sets a fixed name for each enum value, and STATUS messages pass
 * through SetControllerStatus, which hands the update to a dispatcher. The command handlers fill
 * Hosts and AvailableNetworkCameras from the controller, and toggle flags on Cameras. Adding a
 * camera persists Cameras.
 */
using GalviNia;
using Prism.Commands;
using Prism.Mvvm;
using QuantumBitDesigns.Core;
using FenteNex;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Threading;
using Telerik.Windows.Media.Imaging;

namespace GarteLio
{
    public class NetworkCameraModel : BindableBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Cameras reported by the controller's local search, appended by FindCamerasCommand and by
        /// the READY status; only ClearCamerasCommand empties it.
        /// </summary>
        private ObservableList<NetworkCamera> _availableNetworkCameras;
        /// <summary>
        /// Cameras the user has chosen, restored at start and saved after each add; a removed
        /// camera stays here with its IsChecked and IsVisible flags cleared.
        /// </summary>
        private ObservableList<NetworkCamera> _cameras;
        private ObservableList<string> _hosts;
        /// <summary>
        /// Raw text typed for a manual camera: a hostname, an address or a bare port number.
        /// </summary>
        private string _manualAddNetworkCamera;

        private DelegateCommand _findHostsCommand;
        private DelegateCommand _findCamerasCommand;
        private DelegateCommand _clearCamerasCommand;
        private DelegateCommand _manualAddCameraCommand;
        private DelegateCommand<object> _testCameraCommand;
        private DelegateCommand<object> _addCameraCommand;
        private DelegateCommand<object> _removeCameraCommand;

        private RadBitmap _testPhotoImage;
        private string _testPhoto;
        private bool _disposed = false;
        private string _fendeToCameraHostURL;
        private string _controllerStatus;
        private Int32 _selectedHostIndx = 0;
        private Int32 _slrCount = 0;
        private Int32 _webcamCount = 0;
        private Int32 _piRawCount = 0;
        private Int32 _ipCamCount = 0;
        private Int32 _gallevanCamCount = 0;

        /// <summary>
        /// Single controller instance created in Init, also handed to the IoC bindings so other
        /// code shares it.
        /// </summary>
        private FENDETOCameraServiceController controller;
        private NetworkCameraHelper _CameraHelper;
        #endregion

        #region Properties
        public string ManualAddNetworkCamera
        {
            get { return _manualAddNetworkCamera; }
            set { SetProperty(ref _manualAddNetworkCamera, value); }
        }

        public DelegateCommand FindHostsCommand { get { return _findHostsCommand; } set { SetProperty(ref _findHostsCommand, value); } }
        public DelegateCommand FindCamerasCommand { get { return _findCamerasCommand; } set { SetProperty(ref _findCamerasCommand, value); } }
        public DelegateCommand ClearCamerasCommand { get { return _clearCamerasCommand; } set { SetProperty(ref _clearCamerasCommand, value); } }
        public DelegateCommand ManualAddCameraCommand { get { return _manualAddCameraCommand; } set { SetProperty(ref _manualAddCameraCommand, value); } }
        public DelegateCommand<object> TestCameraCommand { get { return _testCameraCommand; } set { SetProperty(ref _testCameraCommand, value); } }
        public DelegateCommand<object> AddCameraCommand { get { return _addCameraCommand; } set { SetProperty(ref _addCameraCommand, value); } }
        public DelegateCommand<object> RemoveCameraCommand { get { return _removeCameraCommand; } set { SetProperty(ref _removeCameraCommand, value); } }

        public ObservableCollection<NetworkCamera> AvailableNetworkCameras { get { return _availableNetworkCameras; } }
        public ObservableCollection<NetworkCamera> Cameras { get { return _cameras; } }
        public ObservableCollection<string> Hosts { get { return _hosts; } }

        public Int32 SelectedHostIndex
        {
            get { return _selectedHostIndx; }
            set { SetProperty(ref _selectedHostIndx, value); }
        }

        public RadBitmap TestPhotoImage
        {
            get { return _testPhotoImage; }
            set { SetProperty(ref _testPhotoImage, value); }
        }

        public string TestPhoto
        {
            get { return _testPhoto; }
            set { SetProperty(ref _testPhoto, value); }
        }
        #endregion

        #region Constructors
        public NetworkCameraModel()
        {
            Init(null);
        }

        /// <summary>
        /// A null or empty URL falls back to the host stored in the local database, exactly as the
        /// parameterless constructor does.
        /// </summary>
        public NetworkCameraModel(string currentHostURL)
        {
            Init(currentHostURL);
        }
        #endregion

        #region Command Guards
        private bool CanFindCameras => true;
        #endregion

        #region Initialization
        private void Init(string hostURI)
        {
            GarteLio.Log.Debug("Running NetworkCameraModel.init()");

            // Initialize collections
            _availableNetworkCameras = new ObservableList<NetworkCamera>();
            _cameras = new ObservableList<NetworkCamera>();
            _hosts = new ObservableList<string>();

            // Initialize commands
            FindHostsCommand = new DelegateCommand(FindHostsCommand_Executed, FindHostsCommand_CanExecute);
            FindCamerasCommand = new DelegateCommand(FindCamerasCommand_Executed, FindCamerasCommand_CanExecute);
            ClearCamerasCommand = new DelegateCommand(ClearCamerasCommand_Executed, ClearCamerasCommand_CanExecute);
            ManualAddCameraCommand = new DelegateCommand(ManualAddCameraCommand_Executed, ManualAddCameraCommand_CanExecute);
            TestCameraCommand = new DelegateCommand<object>(TestCameraCommand_Executed, TestCameraCommand_CanExecute);
            AddCameraCommand = new DelegateCommand<object>(AddCameraCommand_Executed, AddCameraCommand_CanExecute);
            RemoveCameraCommand = new DelegateCommand<object>(RemoveCameraCommand_Executed, RemoveCameraCommand_CanExecute);

            // Initialize controller
            this.controller = new FENDETOCameraServiceController(runHostDryRun: false);
            controller.SetStatusHandler(ControllerStatusHandler);
            // Publishing here means the rest of the application reaches this same controller, with
            // its status handler already attached.
            GarteLio.IoC.Bindings.FENDETOCameraServiceController = controller;

            // Setup event subscriptions
            ExtendedApplication.networkCameraControllerChanged += ExtendedApplication_networkCameraControllerChanged;
            ExtendedApplication.testPhotoChanged += ExtendedApplication_testPhotoChanged;
            // STATUS messages from the controller carry free text that goes to
            // controller_SendStatusMessage, separate from the enum-based ControllerStatusHandler.
            MessagingCenter.Instance.Subscribe<object, string>(this.controller, "STATUS", new Action<object, string>(controller_SendStatusMessage));

            // Set initial host URI (reads local app database)
            this.FENDETOCameraHostURL = string.IsNullOrEmpty(hostURI) ? DBIface.Instance.getCurrentHost() : hostURI;
            this.controller.SetRestHost(this.FENDETOCameraHostURL);

            // Load saved cameras
            AddRange(_cameras, NetworkCamera.RestoreSavedCameras());
        }

        private void AddCamera(NetworkCamera camera)
        {
            Cameras.Add(camera);
        }

        /// <summary>
        /// Appends one at a time with no duplicate check, so repeated scans add the same cameras
        /// again.
        /// </summary>
        private static void AddRange(ObservableList<NetworkCamera> first, IEnumerable<NetworkCamera> second)
        {
            foreach(var item in second)
            {
                first.Add(item);
            }
        }

        private static void AddRange(ObservableList<string> first, IEnumerable<string> second)
        {
            foreach (var item in second)
            {
                first.Add(item);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// The Disposed check makes a second call do nothing; disposal only sets the flag.
        /// </summary>
        public void Dispose()
        {
            if (!Disposed)
            {
                Dispose(disposing: true);
                GC.SuppressFinalize(this);
            }
        }

        public Boolean Disposed => _disposed;
        protected void Dispose(Boolean disposing)
        {
            if (_disposed)
                return;

            _disposed = true;
        }

        #endregion

        #region GalviNia Properties
        /// <summary>
        /// Setting this property alone only raises change notification and does not move the
        /// controller; CameraServiceURL and Init also call SetRestHost.
        /// </summary>
        public String FENDETOCameraHostURL
        {
            get
            {
                return _fendeToCameraHostURL;
            }
            set
            {
                SetProperty(ref _fendeToCameraHostURL, value);
            }
        }

        /// <summary>
        /// The camera host's address (FENDETOCameraHostURL); setting it also points the controller at it.
        /// </summary>
        public String CameraServiceURL
        {
            get
            {
                return FENDETOCameraHostURL;
            }
            set
            {
                FENDETOCameraHostURL = value;
                this.controller.SetRestHost(value);
            }
        }

        private void SetControllerStatus(string statusMessage, Dispatcher dispatcher)
        {
            // A dispatcher that is missing or shutting down cannot run queued work, so the value
            // is then set on the caller's thread.
            bool dispatcherIsGood = dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished;

            if (dispatcherIsGood)
            {
                // Execute the UI update on the dispatcher thread
                dispatcher.BeginInvoke((Action)(() => { ControllerStatus = statusMessage; }));
            }
            else
            {
                ControllerStatus = statusMessage;
            }
        }

        public String ControllerStatus
        {
            get
            {
                return _controllerStatus;
            }
            set
            {
                SetProperty(ref _controllerStatus, value);
            }
        }

        public Int32 SlrCount
        {
            get
            {
                return _slrCount;
            }
            set
            {
                SetProperty(ref _slrCount, value);
            }
        }

        public Int32 WebcamCount
        {
            get
            {
                return _webcamCount;
            }
            set
            {
                SetProperty(ref _webcamCount, value);
            }
        }

        public Int32 PiRawCount
        {
            get
            {
                return _piRawCount;
            }
            set
            {
                SetProperty(ref _piRawCount, value);
            }
        }

        public Int32 IpCamCount
        {
            get
            {
                return _ipCamCount;
            }
            set
            {
                SetProperty(ref _ipCamCount, value);
            }
        }

        public Int32 GallevanCamCount
        {
            get
            {
                return _gallevanCamCount;
            }
            set
            {
                SetProperty(ref _gallevanCamCount, value);
            }
        }
        #endregion

        #region FENDETOCameraServiceController Handling        
        /// <summary>
        /// The parameter shadows the field; the switch reads the status of the controller that
        /// raised the call, while the SCANNING_FOR_HOSTS case uses this.controller explicitly. Any
        /// enum value not listed leaves ControllerStatus unchanged.
        /// </summary>
        private void ControllerStatusHandler(FENDETOCameraServiceController controller)
        {
            Log.Debug("ControllerStatusHandler called!");
            switch (controller.ControllerStatus)
            {
                case FENDETOControllerStatusEnum.INITIALIZING:
                    this.ControllerStatus = "INITIALIZING";
                    break;
                case FENDETOControllerStatusEnum.READY:
                    this.ControllerStatus = "READY";
                    // The local camera search runs on a pool thread; .Result waits inside that
                    // task, not on the caller's thread, and the found cameras are appended to the
                    // discovered list.
                    Task.Run(() => AddRange(_availableNetworkCameras, controller.findCamerasLocalAsync().Result));
                    break;
                case FENDETOControllerStatusEnum.SCANNING_FOR_HOSTS:
                    this.ControllerStatus = "SCANNING_FOR_HOSTS";
                    // Reapplies the current host URL when a host scan begins.
                    this.controller.SetRestHost(this.FENDETOCameraHostURL);
                    break;
                case FENDETOControllerStatusEnum.SCANNING_FOR_CAMERAS:
                    this.ControllerStatus = "SCANNING_FOR_CAMERAS";
                    break;
                case FENDETOControllerStatusEnum.OFFLINE:
                    this.ControllerStatus = "OFFLINE";
                    break;
            }
        }

        public bool CanFindHosts => true;

        private void controller_SendStatusMessage(object sender, string statusMessage)
        {
            Log.Debug($"controller_SendStatusMessage called! {statusMessage}");
            var app = App.Current;
            // Without a running App, such as outside the WPF application, the dispatcher of the
            // current thread is used instead.
            Dispatcher appDispatcher = app?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            SetControllerStatus(statusMessage, appDispatcher);
        }

        /// <summary>
        /// Hides and unchecks the passed camera, then unchecks the first camera with the same GID
        /// in each list, since the passed object may be a different instance. Nothing is deleted or
        /// saved here.
        /// </summary>
        private void RemoveCamera(NetworkCamera networkCam)
        {
            networkCam.IsChecked = false;
            networkCam.IsVisible = false;

            var checkCameraList = Cameras.Where(x => x.GID == networkCam.GID);
            if (checkCameraList.Any())
                checkCameraList.First().IsChecked = false;

            var checkAvailableCameraList = AvailableNetworkCameras.Where(x => x.GID == networkCam.GID);
            if (checkAvailableCameraList.Any())
                checkAvailableCameraList.First().IsChecked = false;
        }

        private void ConfigureManualCamera(string hostname)
        {
            // Fire-and-forget: the returned task is discarded, so this returns before
            // configuration finishes and any failure goes unobserved here.
            _ = this.controller.RestConfigureCameraAsync(hostname: hostname);
        }
        #endregion

        #region Scanner Client
        private async Task TestCamera(NetworkCamera camera)
        {
            // A new HttpClient is made for each test and disposed once the recording and download
            // have completed.
            using (var httpClient = new HttpClient())
            {
                var client = new FenteNex.Client(httpClient);
                client.IpAddress = camera.IPAddress;
                // The camera type is fixed to "zoom", the only type RecordScanformTiffs handles.
                await RecordScanformTiffs(client, "zoom");
            }
        }

        /// <summary>
        /// For "zoom", a gray page is recorded, then the code waits for the camera to settle, then
        /// records a colour page and waits again, then downloads; any other type does nothing.
        /// </summary>
        private async Task RecordScanformTiffs(FenteNex.Client client, string cameraType)
        {
            FenteNex.CameraStates states;
            switch (cameraType)
            {
                case ("zoom"):
                    var taskGray = await client.RecordPageAsync(FenteNex.CameraStates.ZoomGray);
                    states = await GetCameraState(client, cameraType);
                    var taskRGB = await client.RecordPageAsync(FenteNex.CameraStates.ZoomColor);
                    states = await GetCameraState(client, cameraType);
                    // RecordPage waits for the camera state again before downloading.
                    await Task.Run(() => RecordPage(client, cameraType));
                    break;
            }
        }

        /// <summary>
        /// Polls every 200 ms while the state's name contains "Zoom" but is not ZoomIdle. For
        /// example, ZoomGray keeps waiting, ZoomIdle stops, and a state without "Zoom" in its name
        /// returns at once. For other camera types, the first read is returned.
        /// </summary>
        private async Task<FenteNex.CameraStates> GetCameraState(FenteNex.Client client, string cameraType)
        {
            FenteNex.CameraStates states = await client.GetCameraStatesAsync();
            switch (cameraType)
            {
                case ("zoom"):
                    while (states.ToString().Contains("Zoom") && states != FenteNex.CameraStates.ZoomIdle)
                    {
                        await Task.Delay(200);
                        states = await client.GetCameraStatesAsync();
                    }
                    break;
            }
            return states;
        }

        private async Task RecordPage(FenteNex.Client client, string cameraType, string target = null)
        {
            FenteNex.CameraStates states = await GetCameraState(client, cameraType);
            // Without a target, the file name comes from the camera type, so a zoom test writes
            // "zoom.tif" in the scratch folder.
            var fileName = target ?? cameraType + ".tif";
            var filePath = GFuncs.MakeFullPath(ExtendedApplication.SCRATCH_PATH, fileName);
            // The settled state is passed with the name to choose what to download.
            // FileMode.Create replaces any earlier file of that name.
            using (var response = await client.DownloadFileAsync(states, fileName))
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                await response.Stream.CopyToAsync(fileStream);
            }
        }
        #endregion

        #region Helpers
        private void ExtendedApplication_networkCameraControllerChanged(object changedProperty, PropertyChangedEventArgs args)
        {
            // Notifications without a property name are ignored.
            if (null == args || null == args.PropertyName)
                return;
            // The sender is expected to be a collection of NetworkCameraHelper objects; each is
            // handled in turn.
            foreach (Object networkCamera in changedProperty as IEnumerable<NetworkCameraHelper>)
            {
                // Names the helper class marks as ignored, and names it does not declare, are
                // skipped before any reflection lookup.
                if (NetworkCameraHelper.IgnoreProperty(args.PropertyName))
                    continue;

                var self = networkCamera as NetworkCameraHelper;

                if (false == typeof(NetworkCameraHelper).GetProperties().Select(x => x.Name).Contains(args.PropertyName))
                    continue;

                // The property is looked up on the runtime type, so if a derived type declares a
                // property of that name, that one is read and written.
                var value = self.GetType().GetProperty(args.PropertyName).GetValue(self, null);
                var typ = self.GetType();
                var prop = typ.GetProperty(args.PropertyName);
                prop.SetValue(networkCamera, value, null);

            }

            return;
        }

        private void ExtendedApplication_testPhotoChanged(System.IO.MemoryStream imageStream, GalviNia.ForcedEXIFData exif_data, string cameraMessageID, int imageWidthPx, int imageHeightPx)
        {
            // Only the image stream is used; the EXIF data, message ID and pixel size are not read
            // here.
            this.TestPhotoImage = new Telerik.Windows.Media.Imaging.RadBitmap(imageStream);
        }
        #endregion

        #region CommandPredicates
        /// <summary>
        /// Every predicate returns true and nothing here raises CanExecuteChanged, so all seven
        /// commands stay enabled.
        /// </summary>
        private bool FindHostsCommand_CanExecute() => true;
        private bool FindCamerasCommand_CanExecute() => true;
        private bool ClearCamerasCommand_CanExecute() => true;
        private bool ManualAddCameraCommand_CanExecute() => true;
        private bool TestCameraCommand_CanExecute(object network) => true;
        private bool AddCameraCommand_CanExecute(object index) => true;
        private bool RemoveCameraCommand_CanExecute(object networkCamera) => true;
        #endregion

        #region Command Handlers
        private async void FindHostsCommand_Executed()
        {
            GarteLio.Log.Debug("FindHostsExec called.");

            // Find real hosts via UDP scan
            List<String> hosts = await this.controller.findHostsLocal();

            // Handle error case: null or empty
            if (hosts == null || hosts.Count == 0)
            {
                // Accept and decline both re-run this handler, so the dialog acts as a retry.
                // Hosts stays unchanged until a search finds something.
                ExtendedApplication.DialogModalMessage(
                    AcceptOnly: true,
                    Accept: FindHostsCommand_Executed,
                    DeclineChangesCancel: FindHostsCommand_Executed,
                    Buttons: MessageBoxButtons.AcceptOnlyRefresh,
                    MessageImage: Log.Symbol.Warning,
                    Title: "🔍 No FENDETOCameraServ Components Found",
                    Message: "A Network Camera Host is required.\nDo you want to take over as the Network Camera Host?\n\nTo start a Linux Network Camera Host, enter and execute one of the following commands:\n\nConfigure only:\naddrCAM -flag HP > /dev/null&\n\nConfigure, take photos, and capture video:\naddrCAM -flag HPR --auto_photograph --save --configure --framerate 5 /dev/null&\n\nFor help, enter: addrCAM --help");
                return;
            }

            // Found hosts are appended, so a second successful search can list a host twice.
            AddRange(_hosts, hosts);
        }

        private async void FindCamerasCommand_Executed()
        {
            GarteLio.Log.Debug("ExecuteFindCameras called.");
            // Only visible, still-chosen cameras are validated and watched; cameras hidden by
            // RemoveCamera are skipped.
            var camsVis = Cameras.Where(x => x.IsVisible == true);
            foreach(var cam in camsVis)
            {
                cam.Validate();
                cam.FireWatch();
            }

            // All cameras are configured before the search, so the search below runs after
            // configuration has finished.
            await this.controller.configureAll();

            AddRange(_availableNetworkCameras, await this.controller.findCamerasLocalAsync());
        }

        private void ClearCamerasCommand_Executed()
        {
            AvailableNetworkCameras.Clear();
        }

        private void ManualAddCameraCommand_Executed()
        {
            if (string.IsNullOrWhiteSpace(ManualAddNetworkCamera))
                return;

            var hostname = ManualAddNetworkCamera.Trim();

            // a bare port number is taken to be on the external address
            if (hostname.All(char.IsDigit))
                hostname = ExtendedApplication.externalIPAddr_ + ":" + hostname;

            ConfigureManualCamera(hostname);
        }

        private void TestCameraCommand_Executed(object network)
        {
            if (network is NetworkCamera networkCam)
                _ = TestCamera(networkCam);
        }

        /// <summary>
        /// Update database save via public utility method in networkCamera
        /// </summary>
        private async void AddCameraCommand_Executed(object parameter)
        {
            if (parameter is NetworkCamera networkCam)
            {
                // Duplicates are detected by GID. An already chosen camera is not added a second
                // time; its stored copy is checked and shown again, so a removed camera comes back.
                var stored = Cameras.FirstOrDefault(ncam => ncam.GID == networkCam.GID);
                networkCam.IsChecked = true;
                if (stored == null)
                    AddCamera(networkCam);
                else
                    stored.IsChecked = stored.IsVisible = true;
            }

            // Saving runs even when the parameter is not a NetworkCamera. A copy of Cameras is
            // handed to the background task, so later changes to the list do not alter what is
            // written.
            await Task.Run(() =>
            {
                NetworkCamera.SaveCameras(new ObservableCollection<NetworkCamera>(Cameras));
            });
        }

        private void RemoveCameraCommand_Executed(object network)
        {
            if (null == network)
            {
                // With no parameter, the last chosen camera is removed. If Cameras is empty,
                // LastOrDefault gives null, the type test fails and nothing happens.
                network = Cameras.LastOrDefault();
            }

            if (network is NetworkCamera networkCam)
            {
                RemoveCamera(networkCam);
            }
        }
        #endregion
    }
}
