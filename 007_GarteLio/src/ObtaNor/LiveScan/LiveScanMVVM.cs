/*
 * Builds the live-scan model, a scanner configuration model and the journal, synchronize, summary,
 * error and export view models, all sharing one model. InitializeAsync must be called once, after
 * construction, before the view models are read. It subscribes to server connection changes and
 * then awaits the scanner singleton's initialization. When the server connects and the journal is
 * empty, it synchronizes through the scanner singleton, queues setting notifications on the
 * application dispatcher, and then asks the page to initialize the browser or select the last
 * slab. Dispose detaches and clears everything, then starts a disconnect without waiting for it.
 */
using System;
using System.Threading.Tasks;
using GarteLio;
using Prism.Mvvm;
using ObtaNor.Lib;
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using ObtaNor;

namespace ObtaNor.LiveScan
{
    // MVVM ViewModel – contains properties + logic + sub-ViewModels
    public class LiveScanMVVM : BindableBase, IDisposable
    {
        /// <summary>
        /// The one model shared by every sub view model built in InitializeAsync; it stays null
        /// until then.
        /// </summary>
        private LiveScanModel _model;
        private JournalViewModel _journalViewModel;
        private SynchronizeViewModel _synchronizeViewModel;
        private SummaryScanViewModel _summaryScanViewModel;
        private ErrorViewModel _errorViewModel;
        private ExportViewModel _exportViewModel;
        private ConfigureScannerModel _configureScannerModel;
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Guards InitializeAsync against rebuilding the model and view models;
        /// NotifySettingsChanged also sets it.
        /// </summary>
        private bool isInitialized = false;

        public LiveScanModel model { get { return _model; } private set { _model = value; } }
        public JournalViewModel journalViewModel { get { return _journalViewModel; } private set { _journalViewModel = value; } }
        public SynchronizeViewModel synchronizeViewModel { get { return _synchronizeViewModel; } private set { _synchronizeViewModel = value; } }
        public SummaryScanViewModel summaryScanViewModel { get { return _summaryScanViewModel; } private set { _summaryScanViewModel = value; } }
        public ErrorViewModel errorViewModel { get { return _errorViewModel; } private set { _errorViewModel = value; } }
        public ExportViewModel exportViewModel { get { return _exportViewModel; } private set { _exportViewModel = value; } }
        public ConfigureScannerModel configureScannerModel { get { return _configureScannerModel; } private set { _configureScannerModel = value; } }

        public LiveScanMVVM()
        {
            LogMan.Log("LiveScanMVVM", "LiveScanMVVM constructor called and dispatcher captured.");
            _dispatcher = Dispatcher.CurrentDispatcher; // capture UI thread at creation
        }

        public async Task InitializeAsync()
        {
            if (isInitialized) return;


            // The model is built first because each view model below takes it in its constructor.
            model = new LiveScanModel();

            configureScannerModel = new ConfigureScannerModel();


            journalViewModel = new JournalViewModel(model);
            synchronizeViewModel = new SynchronizeViewModel(model);
            // Journal and synchronize are created first because the summary view model takes both;
            // only summary, error and export get the captured dispatcher.
            summaryScanViewModel = new SummaryScanViewModel(model, synchronizeViewModel, journalViewModel, _dispatcher);
            errorViewModel = new ErrorViewModel(model, synchronizeViewModel, _dispatcher);
            exportViewModel = new ExportViewModel(model, synchronizeViewModel, _dispatcher);

            // The handler is attached only after journalViewModel exists, because the handler
            // reads its entries.
            model.ServerConnectionChanged += OnServerConnectionChanged;

            // The flag is set before the scanner await, so a second call made during that await
            // returns at once instead of building a second set of view models.
            isInitialized = true;

            await ScannerModel.Instance.InitializeAsync();

        }

        private async void OnServerConnectionChanged(ServerConnectionChangedEvent e) // Async void allowed for event handlers.
        {
            LogMan.Log("LiveScanMVVM.OnServerConnectionChanged", "ServerConnectionChanged called");
            // A reconnect with, say, three journal entries does nothing; only a null or empty
            // journal triggers a sync.
            if (e.IsConnected && (journalViewModel.Entries == null || journalViewModel.Entries.Count == 0))
            {
                await SynchronizeAsync();    //Synchronizes the scanner as per normal w/ res=true. if local cache is clear. 
            }
        }

        private async Task SynchronizeAsync()
        {
            LogMan.Log("LiveScanMVVM.Synchronize", "Synchronize() called");

            model.ScreenMessage = "Synchronizing...";
            int res = 0;

            // A blank or whitespace-only scanner address skips the scanner sync, so res stays 0
            // and the browser-initialize branch below is taken.
            if (model.ScanningResources.Database.ScannerIPAddress.Trim().Length > 0)
            {
                res = await ScannerModel.Instance.SynchronizeAsync(true, 0);
            }

            NotifySettingsChanged();

            // A res of 0, whether the sync was skipped or returned 0, leads to a browser
            // initialize request; any other value leads to last-slab selection and a window reset.
            if (journalViewModel.Entries == null || res == 0)
            {
                LogMan.Log("LiveScanMVVM.Synchronize", "Send RequestInitializeBrowser 2");
                PendingScanData.OnRequestInitializeBrowser();
            }
            else
            {
                LogMan.Log("LiveScanMVVM.Synchronize", "Send SelectLastSlab and ResetResWindow 1");
                // Both requests are queued together on the application dispatcher, so they run
                // after this method has continued, not before the message below is set.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    PendingScanData.OnRequestSelectLastSlab();
                    PendingScanData.OnRequestResetResWindow();
                }));
            }

            // Set on both branches, whatever res was.
            model.ScreenMessage = model.ScanningResources.ScreenMessages.Synchronized;
            LogMan.Log("LiveScanMVVM.Synchronize", "Synchronize() OK");
        }

        private void NotifySettingsChanged()
        {
            // Wrappers for ConfigureScannerModel Notifications
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                model.ScanningResources.Options.Default.RaisePropertyChanged("PicklistDisabled");
            }));

            WeakReferenceMessenger.Default.Send(new UtilityAreaItems.AppPropChangedMessage<bool>(this, "ItemTally", true));

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Holds the opposite of PLEnabled, so PLEnabled true stores false.
                Application.Current.Resources["ToggleMaxFreq"] = !model.ScanningResources.Database.PLEnabled;
            }));

            isInitialized = true;
        }


        private void Cleanup()
        {
            // Detached first so a connection change during teardown cannot run the handler against
            // the cleared view models.
            if (model != null) model.ServerConnectionChanged -= OnServerConnectionChanged;
            configureScannerModel = null; //Stops memory leak during garbage collection.
            errorViewModel = null;
            // The journal, summary and export view models let go of the model's events before
            // their references are cleared.
            journalViewModel?.Cleanup();
            journalViewModel = null;
            synchronizeViewModel = null;
            summaryScanViewModel?.Dispose();
            summaryScanViewModel = null;
            exportViewModel?.Dispose();
            exportViewModel = null;
            model = null;

            // Clears the singleton's pending scan data; the singleton itself outlives this object.
            ScannerModel.Instance.PendingScanData.Cleanup();

            GC.SuppressFinalize(this);
        }

        private async Task DisconnectAsync()
        {
            await ScannerModel.Instance.DisconnectClientAsync();
        }

        public void Dispose()
        {
            Cleanup();
            // The disconnect is started but not awaited, so Dispose returns before the client has
            // disconnected.
            _ = DisconnectAsync();
        }
    }
}
