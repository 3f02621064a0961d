using TelbeRo;
using ZENTAREN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using static ZENTAREN.BluetoothScanner;

// <fullPath>ObtaNor/LiveScan/LiveScanModel.cs</fullPath>
namespace ObtaNor.LiveScan
{
    /// <summary>
    /// State manager for the LiveScan implementation with journal-based architecture
    /// Uses journal as single source of truth while maintaining backward compatibility
    /// </summary>
    public partial class LiveScanModel : IDisposable

    {

        #region Event Handlers
        /// <summary>
        /// Backing delegates for the custom events below. Each event's add and remove go through
        /// StateManager with the field passed by ref, so the stored delegate is what StateManager
        /// writes back. The Raise methods read these fields directly.
        /// </summary>
        private Action<JournalChangedEvent> _journalChangedHandler;
        private Action<BarcodeAcceptedEvent> _barcodeAcceptedHandler;
        private Action<ScanFocusChangedEvent> _scanFocusChangedHandler;
        private Action<ScanningStateChangedEvent> _scanningStateChangedHandler;
        private Action<ServerConnectionChangedEvent> _serverConnectionChangedHandler;
        private Action<SynchronizationStateChangedEvent> _synchronizationStateChangedHandler;
        private Action<SlabChangeCollectionChangedEvent> _slabChangeCollectionChangedHandler;
        private Action<ModelPropertyChangedEvent> _modelPropertyChangedHandler;
        private Action<ErrorCollectionChangedEvent> _errorCollectionChangedHandler;
        private Action<SettingsUpdateEvent> _settingsUpdateHandler;

        /// <summary>
        /// Event raised when a journal operation alters the collection of all changes
        /// Notifies subscribers that the AllChanges collection has been modified
        /// </summary>
        public event Action<JournalChangedEvent> JournalChanged
        {
            // The field is passed by ref so that StateManager can replace the combined delegate in
            // place. Without ref it would only change a local copy.
            add => StateManager.RegisterHandler(ref _journalChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _journalChangedHandler, value);
        }


        /// <summary>
        /// Event raised when a barcode has been accepted and validated
        /// Notifies subscribers that a new barcode needs to be processed
        /// </summary>
        public event Action<BarcodeAcceptedEvent> BarcodeAccepted
        {
            add => StateManager.RegisterHandler(ref _barcodeAcceptedHandler, value);
            remove => StateManager.UnregisterHandler(ref _barcodeAcceptedHandler, value);
        }


        /// <summary>
        /// Event raised when the focused scan changes due to synchronization, barcode changes, or other updates
        /// Notifies subscribers that the FocusedScan property has been updated
        /// </summary>
        public event Action<ScanFocusChangedEvent> ScanFocusChanged
        {
            add => StateManager.RegisterHandler(ref _scanFocusChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _scanFocusChangedHandler, value);
        }


        /// <summary>
        /// Event raised when the scanning session state changes
        /// Notifies subscribers about scanning session lifecycle events
        /// </summary>
        public event Action<ScanningStateChangedEvent> ScanningStateChanged
        {
            add => StateManager.RegisterHandler(ref _scanningStateChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _scanningStateChangedHandler, value);
        }


        /// <summary>
        /// Event raised when server connection state changes
        /// Notifies subscribers about database connectivity events
        /// </summary>
        public event Action<ServerConnectionChangedEvent> ServerConnectionChanged
        {
            add => StateManager.RegisterHandler(ref _serverConnectionChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _serverConnectionChangedHandler, value);
        }


        /// <summary>
        /// Event raised when synchronization state changes
        /// Notifies subscribers about synchronization process events
        /// </summary>
        public event Action<SynchronizationStateChangedEvent> SynchronizationStateChanged
        {
            add => StateManager.RegisterHandler(ref _synchronizationStateChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _synchronizationStateChangedHandler, value);
        }


        /// <summary>
        /// Event raised when the SlabChangeCollection is modified
        /// Notifies subscribers that slab changes have been added, removed, or modified
        /// </summary>
        public event Action<SlabChangeCollectionChangedEvent> SlabChangeCollectionChanged
        {
            add => StateManager.RegisterHandler(ref _slabChangeCollectionChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _slabChangeCollectionChangedHandler, value);
        }


        /// <summary>
        /// Event raised when model properties change
        /// Notifies subscribers about changes to Username, ServerConnected, Scanning, OneShotScan, and InSynchronize properties
        /// </summary>
        public event Action<ModelPropertyChangedEvent> ModelPropertyChanged
        {
            add => StateManager.RegisterHandler(ref _modelPropertyChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _modelPropertyChangedHandler, value);
        }


        /// <summary>
        /// Event raised when error collection changes
        /// Notifies subscribers about changes to ErrorLog and ValidationErrors collections
        /// </summary>
        public event Action<ErrorCollectionChangedEvent> ErrorCollectionChanged
        {
            add => StateManager.RegisterHandler(ref _errorCollectionChangedHandler, value);
            remove => StateManager.UnregisterHandler(ref _errorCollectionChangedHandler, value);
        }


        /// <summary>
        /// Event raised when server connection requirement changes
        /// Notifies subscribers that a settings update should be done immediately
        /// </summary>
        public event Action<SettingsUpdateEvent> SettingsUpdateRequested
        {
            add => StateManager.RegisterHandler(ref _settingsUpdateHandler, value);
            remove => StateManager.UnregisterHandler(ref _settingsUpdateHandler, value);
        }

        /// <summary>
        /// Raises the JournalChanged event
        /// Called whenever a journal operation alters the collection of all changes
        /// </summary>
        private void RaiseJournalChanged(List<SlabChangeViewModel> added, List<SlabChangeViewModel> removed, string reason, bool isRebuild = false, int addedCount = 0, int removedCount = 0)
        {
            var eventArgs = new JournalChangedEvent
            {
                NewestEntry = _journal?.Newest,
                AppliedChange = added?.LastOrDefault(),
                WasCleared = reason == "Clear",
                Timestamp = DateTime.Now
            };
            // With no subscribers the field is null and nothing is raised. The event args are
            // still built first.
            _journalChangedHandler?.Invoke(eventArgs);
        }

        /// <summary>
        /// Raises the ModelPropertyChanged event
        /// Called whenever model properties change
        /// </summary>
        private void RaiseModelPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // oldValue and newValue are boxed objects, so subscribers must cast them to the
            // property's own type.
            var eventArgs = new ModelPropertyChangedEvent
            {
                ChangedProperties = new Dictionary<string, object> { [propertyName] = newValue },
                Timestamp = DateTime.Now
            };
            _modelPropertyChangedHandler?.Invoke(eventArgs);
        }
        #endregion

        #region Core Properties (Read-Only State)

        /// <summary>
        /// Unique identifier for this LiveScanModel instance
        /// </summary>
        public int InstanceId => _instanceId;

        private bool _inLoad;

        /// <summary>
        /// Indicates whether the model is currently in the loading/initialization phase
        /// </summary>
        public bool InLoad
        {
            get => _inLoad;
            set
            {
                // The field is set before the suspension update runs, so that update sees the new
                // value. It runs on every assignment, including one that repeats the current
                // value.
                _inLoad = value;

                // Update automatic validation suspension when InLoad changes
                UpdateStatusValidationAutomaticSuspension();
            }
        }
        
        #endregion

        #region Constructor
        /// <summary>
        /// Instance field initializers, including _instanceId, run before this body. So the id is
        /// already set when the subscriptions below are made.
        /// </summary>
        public LiveScanModel() : this(new LiveScanJournalConfig())
        {
            
            // Subscribe to AllChanges collection changes for view change management
            var allChangesCollection = AllChanges as System.Collections.Specialized.INotifyCollectionChanged;
            // If AllChanges does not implement INotifyCollectionChanged, the cast gives null. In
            // that case nothing is subscribed and AllScansCollectionChanged is never called from
            // here.
            if (allChangesCollection != null)
            {
                // The handler ignores sender and the change details, so every kind of collection
                // change triggers the same full handling. Because it is an anonymous lambda, it
                // cannot be removed later.
                allChangesCollection.CollectionChanged += (sender, e) =>
                {
                    AllScansCollectionChanged();
                };
            }

            // This subscribes through the custom add accessor, so it is registered via
            // StateManager like any outside subscriber. Every journal change, whatever its reason,
            // reconciles the one-time apply report.
            JournalChanged += eventArgs => ReconcileOneTimeApplyReport();

        }

        /// <summary>
        /// Constructor with dependency injection support for journal configuration
        /// </summary>
        /// <param name="config">Journal configuration to use</param>
        public LiveScanModel(LiveScanJournalConfig config)
        {
            _connectionString = config.ConnectionString;
            _stateManager = new StateManager(OnChangePropertyChanged, OnStateChanged);
            _journal = new LiveScanJournal(config, () => AllChanges);
        }

        #endregion

        #region Common AllChanges Methods

        /// <summary>
        /// Gets a value indicating whether there are unresolved status validation errors
        /// </summary>
        public bool HasUnresolvedStatusValidationErrors()
        {
            // With no journal, this reports no unresolved errors (false).
            return _journal?.HasUnresolvedStatusValidationErrors() ?? false;
        }

        /// <summary>
        /// Gets the validation summary for the current state
        /// </summary>
        public ValidationSummary GetStatusValidationSummary()
        {
            // With no journal, this returns a new, empty ValidationSummary instead of null, so
            // callers can read it without a null check.
            return _journal?.GetStatusValidationSummary() ?? new ValidationSummary();
        }

        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            // GC.SuppressFinalize skips finalization for this instance once Dispose has run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed => _disposed;

        /// <summary>
        /// Both flags are set whatever the value of disposing. A repeated call sets them again and
        /// has no other effect.
        /// </summary>
        protected void Dispose(bool disposing)
        {

            // Turn off Atomics
            _isEnding = true;

            // Mark as disposed early to prevent new operations
            _disposed = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Accepts the specified barcode and adds it to the current scan session asynchronously.
        /// </summary>
        public void AcceptBarcode(string barcode, bool manualEntry = false)
        {
            // The task is discarded, so this returns before the barcode is processed. The caller
            // does not see completion or exceptions from AcceptBarcodeAsync.
            _ = AcceptBarcodeAsync(barcode, manualEntry);
        }

        #endregion

        #region instance identification
        // Unique identifier for this LiveScanModel instance
        private readonly int _instanceId = GenerateInstanceId();
        /// <summary>
        /// This counter is static, so it is shared by every LiveScanModel in the process.
        /// </summary>
        private static int _nextInstanceId = 0;
        #endregion

        #region async processing
        // Background Processing State
        private readonly StateManager _stateManager;

        /// <summary>
        /// Marked volatile so that code on other threads reads the latest value once Dispose sets
        /// it.
        /// </summary>
        private volatile bool _isEnding;

        private bool _disposed;

        private LiveScanJournal _journal;
        #endregion


        #region Conflict detection for Batch

        /// <summary>
        /// Event raised when starting a new batch conflicts with existing work
        /// </summary>
        public event Action<BatchConflictEvent> BatchConflictDetected;

        /// <summary>
        /// Information about a scan batch
        /// </summary>
        public class BatchInfo
        {
            /// <summary>
            /// Time the batch was started
            /// </summary>
            public DateTime StartTime { get; set; }

            /// <summary>
            /// Time the batch was ended
            /// </summary>
            public DateTime EndTime { get; set; }

            /// <summary>
            /// User who scanned the batch
            /// </summary>
            public string Username { get; set; }

            /// <summary>
            /// Number of scans in the batch
            /// </summary>
            public int ScanCount { get; set; }

            /// <summary>
            /// Number of locations in the batch
            /// </summary>
            public int LocationCount { get; set; }

            /// <summary>
            /// View the batch belongs to
            /// </summary>
            public string ViewName { get; set; }

            /// <summary>
            /// The batch's time range; null for an empty batch (none committed yet).
            /// </summary>
            public string BatchTimeStampString => StartTime == default ? null : $"{StartTime:yyyy-MM-dd HH:mm:ss} - {EndTime:yyyy-MM-dd HH:mm:ss}";
        }

        /// <summary>
        /// Information about a detected batch conflict
        /// </summary>
        public class BatchConflictInfo
        {
            /// <summary>
            /// Information about the last batch
            /// </summary>
            public BatchInfo LastBatch { get; set; }

            /// <summary>
            /// Unsynchronized journal entries (scans waiting to be committed)
            /// </summary>
            public List<LiveScanJournal.JournalEntry> UnsyncedEntries { get; set; }

            /// <summary>
            /// View name where conflict was detected
            /// </summary>
            public string ViewName { get; set; }
        }

        /// <summary>
        /// Batch Conflict event information for UI consumption
        /// </summary>
        public class BatchConflictEvent
        {
            /// <summary>
            /// View name where conflict was detected
            /// </summary>
            public string ViewName { get; set; }

            /// <summary>
            /// Information about the last committed batch (empty if none)
            /// </summary>
            public BatchInfo LastCommittedBatch { get; set; }

            /// <summary>
            /// Unsynchronized journal entries (scans waiting to be committed)
            /// </summary>
            public List<LiveScanJournal.JournalEntry> UnsyncedEntries { get; set; }

            /// <summary>
            /// Timestamp when conflict was detected
            /// </summary>
            public DateTime DetectedAt { get; set; }
        }
        #endregion
    }
}
