using TelbeRo;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

namespace ObtaNor.LiveScan
{
    public class SynchronizeViewModel : BindableBase, IDisposable
    {
        #region Variables

        #region Management

        private readonly CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// The connection to the database.
        /// </summary>
        private readonly LiveScanModel model;

        private readonly IScheduler scheduler;

        /// <summary>
        /// ViewSource to provide a sorted Audits list to the ViewModel.
        /// </summary>
        private CollectionViewSource ViewSource_Audits;

        /// <summary>
        /// Collects all Change Events to display for review.
        /// </summary>
        private readonly ObservableCollection<SlabChangeViewModel> allChanges;

        private readonly ObservableCollection<ErrorInfo> errors;

        #endregion

        #region Backing List Fields

        // Backing field for SlabSyncLists that modifies "no change" view.
        private SlabSyncList latestScanOnlyList;
        // Backing field for SlabSyncLists that cannot be intermixed in any scenario.
        private SlabSyncList neverScanOnlyList;
        // Backing field for SlabSyncLists that may be meaningfully intermixed.
        private SlabSyncList unknownScanOnlyList;
        // Backing field for SlabSyncLists that modify "change" view.
        private SlabSyncList scanLocationOnlyList;
        //Backing field for SlabSyncLists that are missing from model, and provides a count associated with missing racks vsm missing slabs.
        private SlabSyncList rackMissingOnlyList;
        // Backing field for combined display of racks with scans and racks with missing scans.
        private ICollectionView queryView_ScannedRacks;

        #endregion
        #region Backing Command Fields

        private DelegateCommand saveCommand;
        private DelegateCommand reloadCommand;
        private DelegateCommand clearAllCommand;
        private DelegateCommand clearCommand;
        private DelegateCommand saveData;
        private DelegateCommand addManualScan;

        #endregion

        #region Backing Status Summary Fields

        private bool isProcessingLargeOperation;
        private double operationProgress;
        private string operationStatus;

        #endregion

        #region Backing Fields for ListStatus Proxy Classes

        private ListStatus locationChangedStatus;
        private ListStatus notScannedStatus;
        private ListStatus notExpectedStatus;
        private ListStatus unknownStatus;
        private ListStatus noChangeStatus;

        #endregion

        #region MessagePump Timers

        /// <summary>
        /// The Time to wait after an edit to allow other rapid edits to be grouped
        /// to save server load.
        /// </summary>
        private readonly TimeSpan fastSendTimeout = TimeSpan.FromMilliseconds(100);

        /// <summary>
        /// Extended timespan used only when there is a definate problem with the
        /// server connection.
        /// </summary>
        private readonly TimeSpan slowSendTimeout = TimeSpan.FromMilliseconds(2000);

        #endregion Timer constants

        #endregion

        #region Public Properties

        public ObservableCollection<SlabChangeViewModel> AllChanges
        {
            get { return allChanges;}
        }

        public ObservableCollection<ErrorInfo> Errors
        {
            get { return errors;}
        }

        #region List Views

        /// <summary>
        /// Returns the SlabSyncList View in which no scan changes are written.
        /// This includes both expected and slabs that intentionally have no location assigned.
        /// </summary>
        public SlabSyncList NoChangeSlabs
        {
            get { return latestScanOnlyList; }
            private set { SetProperty(ref latestScanOnlyList, value); }
        }

        /// <summary>
        /// Returns the SlabSyncList into which scanned locations
        /// should be written, and where changes to existing locations may
        /// be made. This list will only submit changes for slabs having a
        /// valid ActionCode, as sometimes a scanned item will show up here
        /// for which there is no "updated scan location" led to believe there
        /// is a wrongful transfer.
        /// </summary>
        public SlabSyncList LocationChangedSlabs
        {
            get { return scanLocationOnlyList; }
            private set { SetProperty(ref scanLocationOnlyList, value); }
        }

        /// <summary>
        /// Returns the SlabSyncList into which any unmatched scans may be placed.
        /// This list must be edited before it can submit any changes to the server.
        /// </summary>
        public SlabSyncList UnknownSlabs
        {
            get { return unknownScanOnlyList; }
            private set { SetProperty(ref unknownScanOnlyList, value); }
        }

        /// <summary>
        /// NotExpected will include all items in the model that may wrongly be
        /// scanning the work location. Model items that have NoChange and indicate
        /// that they are not in a work location also reside here.
        /// </summary>
        public SlabSyncList NotExpected
        {
            get { return neverScanOnlyList; }
            private set { SetProperty(ref neverScanOnlyList, value); }
        }

        /// <summary>
        /// Returns the SlabSyncList containing all un-matched slabs from the existing
        /// model that do not otherwise appear to be changing locations.
        /// </summary>
        public SlabSyncList NotScanned
        {
            get { return rackMissingOnlyList; }
            private set { SetProperty(ref rackMissingOnlyList, value); }
        }

        /// <summary>
        /// The block the export names its files and print page after; while it is null the export
        /// is named after its date.
        /// </summary>
        public BlockSelection SelectedBlock { get; set; }

        /// <summary>
        /// The changes of the selected block that need a look; none without a block.
        /// </summary>
        public SlabSyncList BlockIssues { get; set; }

        /// <summary>
        /// One row a block: its number and how many slabs it should hold.
        /// </summary>
        public List<BlockSummary> SummaryBlocks { get; } = new List<BlockSummary>();

        /// <summary>
        /// The slabs the view holds, scanned or not: what a count expects to find.
        /// </summary>
        public List<SlabChangeViewModel> ExpectedSlabs => model.SlabsInView.ToList();

        public ICollectionView ScannedRacks
        {
            get { return queryView_ScannedRacks; }
            private set { SetProperty(ref queryView_ScannedRacks, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// SaveCommand applies all changes, provided all SlabSyncChange events
        /// have been resolved and the Save guard has not been applied.
        /// </summary>
        public DelegateCommand CommitCommand
        {
            get { return saveCommand; }
            private set { SetProperty(ref saveCommand, value); }
        }

        public DelegateCommand ReloadCommand
        {
            get { return reloadCommand; }
            private set { SetProperty(ref reloadCommand, value); }
        }

        public DelegateCommand ClearAllDataCommand
        {
            get { return clearAllCommand; }
            private set { SetProperty(ref clearAllCommand, value); }
        }

        public DelegateCommand ClearMyDataCommand
        {
            get { return clearCommand; }
            private set { SetProperty(ref clearCommand, value); }
        }

        public DelegateCommand SaveDataCommand
        {
            get { return saveData; }
            private set { SetProperty(ref saveData, value); }
        }

        public DelegateCommand AddManualScanCommand
        {
            get { return addManualScan; }
            private set { SetProperty(ref addManualScan, value); }
        }

        #endregion

        #region Processing Feedback Properties

        public bool IsProcessingLargeOperation
        {
            get { return isProcessingLargeOperation; }
            private set
            {
                if (SetProperty(ref isProcessingLargeOperation, value))
                {
                    // The command guards read this flag, so they are re-evaluated whenever it changes.
                    CommitCommand?.RaiseCanExecuteChanged();
                    SaveDataCommand?.RaiseCanExecuteChanged();
                    ClearAllDataCommand?.RaiseCanExecuteChanged();
                    ClearMyDataCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public double OperationProgress
        {
            get { return operationProgress; }
            private set { SetProperty(ref operationProgress, value); }
        }

        public string OperationStatus
        {
            get { return operationStatus; }
            private set { SetProperty(ref operationStatus, value); }
        }

        #endregion

        public string ManualScan
        {
            get { return model.ManualScan; }
            set
            {
                model.ManualScan = value;
                RaisePropertyChanged();
                // The null check covers the case where the setter runs before the command has been
                // created.
                AddManualScanCommand?.RaiseCanExecuteChanged();
            }
        }

        #region ListStatus Proxy Classes

        /// <summary>
        /// Returns the Proxy-like interface class that provides a Title and Total for
        /// LocationChangedSlabs.
        /// </summary>
        public ListStatus LocationChangedStatus
        {
            get { return locationChangedStatus; }
            private set { SetProperty(ref locationChangedStatus, value); }
        }

        /// <summary>
        /// Returns the Proxy-like interface class that provides a Title and Total for
        /// NotScanned.
        /// </summary>
        public ListStatus NotScannedStatus
        {
            get { return notScannedStatus; }
            private set { SetProperty(ref notScannedStatus, value); }
        }

        /// <summary>
        /// Returns the Proxy-like interface class that provides a Title and Total for
        /// NotExpected.
        /// </summary>
        public ListStatus NotExpectedStatus
        {
            get { return notExpectedStatus; }
            private set { SetProperty(ref notExpectedStatus, value); }
        }

        public ListStatus UnknownStatus
        {
            get { return unknownStatus; }
            private set { SetProperty(ref unknownStatus, value); }
        }

        public ListStatus NoChangeStatus
        {
            get { return noChangeStatus; }
            private set { SetProperty(ref noChangeStatus, value); }
        }

        #endregion

        #region Area/Group Options

        public List<string> InventoryViews
        {
            get
            {
                // Each read builds a new list from the current choices, so callers never share an
                // instance.
                return [.. model.InventoryViews];
            }

        }

        public string SelectedView
        {
            get { return model.SelectedView; }
            set
            {
                model.SelectedView = value;
                RaisePropertyChanged();
            }

        }

        /// <summary>
        /// Count of all entries in every SlabSyncList
        /// </summary>
        public int TotalScanned => NotScanned.Count + NoChangeSlabs.Count + LocationChangedSlabs.Count + UnknownSlabs.Count + NotExpected.Count;

        /// <summary>
        /// Count of all entries in the NoChange, LocationChanged, Unknown and NotExpected lists
        /// </summary>
        public int TotalSlabsInView => NoChangeSlabs.Count + LocationChangedSlabs.Count + UnknownSlabs.Count + NotExpected.Count;

        /// <summary>
        /// Count of all entries in NotScanned list
        /// </summary>
        public int TotalRacksInView => NotScanned.Count;

        #endregion

        #endregion

        #region Constructors

        public SynchronizeViewModel(LiveScanModel model, IScheduler scheduler = null)
        {
            // A null model throws. A null scheduler falls back to Scheduler.Default.
            this.model = model ?? throw new ArgumentNullException(nameof(model));

            this.scheduler = scheduler ?? Scheduler.Default;
            allChanges = [];
            errors = [];

            #region Register Changed Handlers

            // Every name here must also be handled by the switch in Model_ModelPropertyChanged. A
            // name with no case there falls to the default branch and rebuilds every list.
            var sortableProperties = new[] { "Expected", "Scanned", "ScannedLocation", "ScannedStatus", "ActionCode", "Unscannable", "SlabInfo", "Accept", "Location", "Slab" };

            // This subscription has no ObserveOn, so the handler can run on any thread.
            // model_ModelCollectionChanged marshals to the UI dispatcher itself.
            disposables.Add(Observable.FromEvent<SlabChangeCollectionChangedEvent>(h => this.model.SlabChangeCollectionChanged += h, h => this.model.SlabChangeCollectionChanged -= h)
                .Subscribe(h => this.model_ModelCollectionChanged(h)));

            // Property events are moved onto the dispatcher and filtered to the names in
            // sortableProperties, so any other model property change never rebuilds a list.
            // Contains is an ordinal, case-sensitive match, so a name must equal the model's
            // PropertyName exactly.
            disposables.Add(Observable.FromEvent<ModelPropertyChangedEvent>(h => this.model.ModelPropertyChanged += h, h => this.model.ModelPropertyChanged -= h)
                .ObserveOn(DispatcherScheduler.Current)
                .Where(e => sortableProperties.Contains(e.PropertyName))
                .Subscribe(h => this.Model_ModelPropertyChanged(h)));

            disposables.Add(Observable.FromEvent<ErrorCollectionChangedEvent>(h => this.model.ErrorCollectionChanged += h, h => this.model.ErrorCollectionChanged -= h)
                .Subscribe(h => this.Model_ErrorsCollectionChanged(h)));

            // UI Commands
            CommitCommand = new DelegateCommand(async () => await CommitChanges(false), () => !IsProcessingLargeOperation);
            ReloadCommand = new DelegateCommand(Model_ScanModeTypeChanged);
            SaveDataCommand = new DelegateCommand(async () => await CommitChanges(true), () => !IsProcessingLargeOperation);
            ClearAllDataCommand = new DelegateCommand(ClearAll, () => !IsProcessingLargeOperation);
            ClearMyDataCommand = new DelegateCommand(() => this.model.Clear(), () => !IsProcessingLargeOperation);
            // The command can run only while ManualScan is neither null nor empty.
            AddManualScanCommand = new DelegateCommand(async () => await AddManualScan(), () => !string.IsNullOrEmpty(ManualScan));

            #endregion

            // ServerConnected, Busy and StatusMessage read the model's connection state and have no setters.
            // This event is therefore the only thing that makes the view re-read them.
            this.model.ServerConnectionChanged += e =>
            {
                RaisePropertyChanged("ServerConnected");
                RaisePropertyChanged("Busy");
                RaisePropertyChanged("StatusMessage");
            };
        }

        #endregion

        #region Public Command and Calculation Methods

        /// <summary>
        /// Loads local copy of Server data, and unapplied Changes, for processing.
        /// </summary>
        public void LoadInitialData()
        {
            model.LoadAllData();

            // Errors are appended to the existing collection here, while
            // Model_ErrorsCollectionChanged replaces the whole collection.
            foreach (var item in model.Errors)
            {
                errors.Add(item);
            }

            RefreshAllSyncLists();
            UpdateAllCounts();
        }

        /// <summary>
        /// Submits changes to the server and clears the form.
        /// </summary>
        /// <param name="force">
        /// If true, applies changes without prompting for confirmation.
        /// </param>
        private async Task<bool> CommitChanges(bool force)
        {
            // model.CommitChanges(force) decides whether a commit goes ahead at all. When it
            // returns false, neither processing flag is touched and nothing is reloaded.
            if (model.CommitChanges(force))
            {
                // Both flags are set before the await. The helper copy is read by SlabSyncHelpers,
                // and this view model's copy is read by the command guards.
                SlabSyncHelpers.IsProcessingLargeOperation = true;
                IsProcessingLargeOperation = true;
                // ConfigureAwait(true) resumes on the captured UI context, so the bound properties
                // set after the await change on the dispatcher thread.
                try
                {
                    await model.CommitChangesAsync().ConfigureAwait(true);
                    // The scan start date is updated and counts are raised while the processing flags
                    // are still set. The lists are rebuilt only after both flags are cleared.
                    Model_ScanModeTypeChanged();
                }
                catch (Exception ex)
                {
                    errors.Add(new ErrorInfo($"[SynchronizeViewModel.CommitChanges] {ex.Message}", DateTime.Now, ex));
                    return false;
                }
                finally
                {
                    IsProcessingLargeOperation = false;
                    SlabSyncHelpers.IsProcessingLargeOperation = false;
                }
                RefreshAllSyncLists();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refreshes the sync lists in this view model with all matching SlabSyncOnly
        /// entries in the changelist that either are in, or match the rack inventory
        /// currently visible in this model.
        /// </summary>
        public void RefreshAllSyncLists()
        {
            // Each list is created as a new object, so its ListStatus is created again too. A
            // ListStatus follows only the list instance it was built with, so an old status would
            // keep reporting the old list.
            NoChangeSlabs = SlabSyncHelpers.CreateSyncList(model, ChangeType.NoChange);
            NoChangeStatus = new ListStatus(NoChangeSlabs);
            NotExpected = SlabSyncHelpers.CreateSyncList(model, ChangeType.Unexpected);
            NotExpectedStatus = new ListStatus(NotExpected);
            NotScanned = SlabSyncHelpers.CreateSyncList(model, ChangeType.NotScanned);
            NotScannedStatus = new ListStatus(NotScanned);
            // UnknownSlabs and LocationChangedSlabs are rebuilt through the same helpers used by
            // the single-property paths, so a full refresh and a partial refresh produce the same
            // lists.
            RebuildScannedSlabsList();
            Model_ActionCodeChanged();
        }

        /// <summary>
        /// Updates all Counts after a sync list is rebuilt
        /// </summary>
        public void UpdateAllCounts()
        {
            RaisePropertyChanged(nameof(TotalScanned));
            RaisePropertyChanged(nameof(TotalSlabsInView));
            RaisePropertyChanged(nameof(TotalRacksInView));
            RaisePropertyChanged(nameof(TotalSlabs));
            RaisePropertyChanged(nameof(TotalScannedRacks));
        }

        /// <summary>
        /// Toggles the model from Bulk collection to Live transfer mode.
        /// </summary>
        public void GoLive(bool enable)
        {
            // Every list follows the model live, or stops following it, and the processing flag is
            // cleared whichever mode is chosen.
            foreach (var list in new[] { NoChangeSlabs, NotExpected, NotScanned, UnknownSlabs, LocationChangedSlabs })
                list?.GoLive(enable);
            IsProcessingLargeOperation = false;
        }

        public bool ServerConnected => model.ServerConnected;
        public bool Busy => IsProcessingLargeOperation;

        public string StatusMessage
        {
            get
            {
                // There are three outcomes: connected and busy, connected and idle, or
                // disconnected.
                if (ServerConnected)
                {
                    System.Diagnostics.Debug.WriteLine($"Gallevan LiveScan connected and {(Busy ? "busy" : "online")}.");
                    return Busy ? "Please be patient" : "Connected and Online";
                }
                else
                    System.Diagnostics.Debug.WriteLine($"Gallevan LiveScan not connected.");

                return "Disconnected...";
            }
        }

        /// <summary>
        /// TotalSlabs and TotalScannedRacks come from the model, not from the sync lists.
        /// UpdateAllCounts raises them together with the list-based totals.
        /// </summary>
        public int TotalSlabs => model.LocationChangeSlabCount;

        public int TotalScannedRacks => model.RackScanCount;

        public bool MissingRackScan => model.MissingRackScans;

        public bool ScanLocationValid => model.ValidScannedLocation;

        public DateTime ScanStartDate => model.ScanStartDate;

        public bool InvalidScanStartdate => model.InvalidScanStartDate;

        public bool OutdatedScanStartDate => model.OutdatedScanStartDate;

        public bool VeryOutdatedScanStartDate => model.VeryOutdatedScanStartDate;

        #endregion

        #region EventHandling Methods

        /// <summary>
        /// Mostly Responsible for clearing expected and scanned lists when the Inventory
        /// changes due to selecting a different date or view option.
        /// </summary>
        private void Model_ScanModeTypeChanged()
        {
            BulkTimeoutTimer_Elapsed();
        }

        /// <summary>
        /// This overload discards its argument and always returns true.
        /// </summary>
        private bool Model_ScanModeTypeChanged(object _)
        {
            Model_ScanModeTypeChanged();

            return true;
        }

        /// <summary>
        /// Clears all scan lists, but does not reload expected slabs.
        /// </summary>
        private void ClearAll()
        {
            // The model is cleared first, then everything is loaded again. Counts are raised once
            // more after loading.
            model.ClearAll();

            LoadInitialData();

            UpdateAllCounts();
        }

        /// <summary>
        /// Adds a manually scanned field directly into the database.
        /// Useful if the scanner is broken, or if the user mis-scanned
        /// and does not have the slab handy to verify a safe
        /// RackingCode/ActionCode combination.
        /// </summary>
        private async Task AddManualScan()
        {
            // The typed barcode goes through the model as a manual scan.
            var barcode = ManualScan;
            model.AcceptBarcode(barcode, true);

            // After a 500 ms wait, the change must be in the model's AllChanges. If it is missing
            // then, an error entry is recorded.
            await Task.Delay(500);

            if (!model.AllChanges.Any(c => c.Barcode == barcode))
            {
                errors.Add(new ErrorInfo($"[SlabSyncViewModel.AddManualScan] did not add proper change to list: Item was not added to list", DateTime.Now, null));
            }
            // Clearing the text runs the ManualScan setter, which raises CanExecuteChanged, so
            // AddManualScanCommand becomes unavailable until new text is typed.
            ManualScan = "";
        }

        /// <summary>
        /// Updates the scan start date of the model and refreshes all counts.
        /// </summary>
        private void BulkTimeoutTimer_Elapsed()
        {
            model.UpdateScanStartDate();

            UpdateAllCounts();
        }

        /// <summary>
        /// Event handler that fires when the model's changes are altered,
        /// in order to keep the list of all changes and the sync lists up to date.
        /// </summary>
        /// <param name="e">Stores the added and removed changes.</param>
        private void model_ModelCollectionChanged(SlabChangeCollectionChangedEvent e)
        {
            // allChanges and the sync lists are bound to the view, so they are changed on the UI
            // thread. Invoke is synchronous, so the thread that raised the event waits until the
            // lists and counts are rebuilt.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // One event may carry both adds and removes. Adds are applied first, then removes.
                // An item present in both NewItems and OldItems therefore ends up absent.
                if (e.AddedItems != null)
                {
                    foreach (SlabChangeViewModel item in e.AddedItems)
                    {
                        allChanges.Add(item);
                    }
                }

                if (e.RemovedItems != null)
                {
                    foreach (SlabChangeViewModel item in e.RemovedItems)
                    {
                        allChanges.Remove(item);
                    }
                }

                RefreshAllSyncLists();
                UpdateAllCounts();
            });
        }

        /// <summary>
        /// Updates the UI with property changes.
        /// </summary>
        /// <param name="e">
        /// The property value that changed in the given model.
        /// </param>
        private void Model_ModelPropertyChanged(ModelPropertyChangedEvent e)
        {
            // Each group of properties rebuilds only the lists it affects. Expected, Scanned,
            // Unscannable and SlabInfo rebuild only UnknownSlabs, and ActionCode rebuilds only
            // LocationChangedSlabs. The rest (ScannedLocation, ScannedStatus, Accept, Location,
            // Slab) rebuild every list. Counts are raised in every case.
            switch (e.PropertyName)
            {
                case "Expected":
                case "Scanned":
                case "Unscannable":
                case "SlabInfo":
                    RebuildScannedSlabsList();
                    break;
                case "ActionCode":
                    Model_ActionCodeChanged();
                    break;
                default:
                    RefreshAllSyncLists();
                    break;
            }

            UpdateAllCounts();
        }

        /// <summary>
        /// Updates the form when the Errors of the model change.
        /// </summary>
        /// <param name="e">
        /// The event describing the change.
        /// </param>
        private void Model_ErrorsCollectionChanged(ErrorCollectionChangedEvent e)
        {
            // The collection is rebuilt from model.Errors rather than applying the event's delta,
            // so it always mirrors the model's current errors.
            errors.Clear();

            foreach (var item in model.Errors)
                errors.Add(item);
        }

        #region Methods

        /// <summary>
        /// Recalculates the UnknownSlabs SlabSyncList property.
        /// </summary>
        private void RebuildScannedSlabsList()
        {
            // UnknownSlabs holds the changes classified unknown: raw scans of slabs the view does
            // not hold are such changes of the model.
            var synclist = SlabSyncHelpers.CreateSyncList(model, ChangeType.Unknown);

            UnknownSlabs = synclist;
            UnknownStatus = new ListStatus(UnknownSlabs);
        }

        /// <summary>
        /// Recalculates the LocationChangedSlabs SlabSyncList property.
        /// </summary>
        private void Model_ActionCodeChanged()
        {
            LocationChangedSlabs = SlabSyncHelpers.CreateSyncList(model, ChangeType.LocationChanged);
            LocationChangedStatus = new ListStatus(LocationChangedSlabs);
        }
        #endregion

        #endregion

        public void Dispose()
        {
            // Subscriptions are disposed first, so no model event can add to allChanges while its
            // items are being disposed and the collection cleared.
            disposables.Dispose();

            allChanges.Clear();
        }

        public class ListStatus : BindableBase
        {
            #region Backing Fields

            private SlabSyncList list;

            #endregion

            #region Constructors

            public ListStatus(SlabSyncList list)
            {
                // A null list throws, because every property below reads from it.
                if (list == null)
                    throw new ArgumentNullException(nameof(list));

                #region Setup CollectionChange Handling

                this.list = list;

                // Any property change on the list raises both Total and HasElements, whatever
                // property name it carries.
                list.PropertyChanged += (sender, e)
                    => List_PropertyChanged(sender, e);

                #endregion
            }

            #endregion

            private void List_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                RaisePropertyChanged(nameof(Total));
                RaisePropertyChanged(nameof(HasElements));
            }

            #region Properties

            /// <summary>
            /// HasElements is false when the list total is zero.
            /// </summary>
            public bool HasElements => list.Count > 0;

            public int Total => list.Count;

            public string Title { get; private set; }

            #endregion
        }
    }
}
