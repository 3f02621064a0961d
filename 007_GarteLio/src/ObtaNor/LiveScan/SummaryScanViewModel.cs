using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Disposables;

namespace ObtaNor.LiveScan
{

    /// <summary>
    /// Summary scan view model exposing counts only (no grids)
    /// </summary>
    public class SummaryScanViewModel : BindableBase, IDisposable
    {
        #region Private Fields
        private readonly SynchronizeViewModel synchronizeViewModel;
        private readonly JournalViewModel journalViewModel;
        private readonly LiveScanModel model;
        private readonly Dispatcher dispatcher;
        private readonly List<IDisposable> subscriptions = new List<IDisposable>();

        // Raw counts
        private int viewScansCount;
        private int localScansCount;
        private int slabsInViewCount;
        private int notScannedCount;
        private int locationChangedCount;
        private int noChangeCount;
        private int notExpectedCount;
        private int unknownCount;
        private int totalLocationsCount;
        private int scannedLocationsCount;
        private List<string> scannedLocationsList;
        #endregion

        #region Public Refresh Trigger
        public event EventHandler RefreshRequested;
        public void RequestRefresh() => RefreshRequested?.Invoke(this, EventArgs.Empty);
        #endregion

        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SummaryScanViewModel(LiveScanModel model, SynchronizeViewModel synchronizeViewModel,
                                    JournalViewModel journalViewModel, Dispatcher dispatcher)
        {
            this.model = model;
            this.synchronizeViewModel = synchronizeViewModel;
            this.journalViewModel = journalViewModel;
            this.dispatcher = dispatcher;

            // View scans and local scans
            subscriptions.Add(Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>
                (handler => journalViewModel.PropertyChanged += handler, handler => journalViewModel.PropertyChanged -= handler)
                .Where(e => e.EventArgs.PropertyName == nameof(journalViewModel.Entries))
                .StartWith((EventPattern<PropertyChangedEventArgs>)null)
                .Subscribe(_ =>
                {
                    // Entries already synchronized count as view scans and every other entry
                    // counts as a local scan, so the two counts always add up to Entries.Count at
                    // the moment they are computed.
                    ViewScansCount = journalViewModel.Entries.Count(j => j.IsSynced);
                    LocalScansCount = journalViewModel.Entries.Count(j => !j.IsSynced);
                    RequestRefresh();
                }));

            // Also track changes of the model's view to update ViewScansCount correctly
            subscriptions.Add(Observable.FromEvent<ModelPropertyChangedEvent>
                (handler => model.ModelPropertyChanged += handler, handler => model.ModelPropertyChanged -= handler)
                .Where(e => e.PropertyName == nameof(model.SelectedView))
                .Subscribe(_ =>
                {
                    // When the view changes, recompute ViewScansCount based on current Entries
                    ViewScansCount = journalViewModel.Entries.Count(j => j.IsSynced);
                    RequestRefresh();
                }));

            // Slab sync stats
            subscriptions.Add(Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>
                (handler => synchronizeViewModel.PropertyChanged += handler, handler => synchronizeViewModel.PropertyChanged -= handler)
                .Where(e => e.EventArgs.PropertyName == nameof(synchronizeViewModel.NoChangeSlabs)
                         || e.EventArgs.PropertyName == nameof(synchronizeViewModel.LocationChangedSlabs)
                         || e.EventArgs.PropertyName == nameof(synchronizeViewModel.NotExpected)
                         || e.EventArgs.PropertyName == nameof(synchronizeViewModel.UnknownSlabs)
                         || e.EventArgs.PropertyName == nameof(synchronizeViewModel.TotalSlabsInView))
                .StartWith((EventPattern<PropertyChangedEventArgs>)null)
                .Subscribe(_ =>
                {
                    // All five slab counts are read again together on every passing event, so they
                    // always come from the same moment even when only one list changed.
                    NoChangeCount = synchronizeViewModel.NoChangeSlabs.Count;
                    LocationChangedCount = synchronizeViewModel.LocationChangedSlabs.Count;
                    NotExpectedCount = synchronizeViewModel.NotExpected.Count;
                    UnknownCount = synchronizeViewModel.UnknownSlabs.Count;
                    SlabsInViewCount = synchronizeViewModel.TotalSlabsInView;
                    RequestRefresh();
                }));

            // Single subscription for the model's changes
            subscriptions.Add(Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>
                (handler => model.AllChanges.CollectionChanged += handler, handler => model.AllChanges.CollectionChanged -= handler)
                .Subscribe(_ => RequestRefresh()));

            // In-view scanned: subscribe to changes of the model's view; update via dispatcher
            subscriptions.Add(Observable.FromEvent<ModelPropertyChangedEvent>
                (handler => model.ModelPropertyChanged += handler, handler => model.ModelPropertyChanged -= handler)
                .Where(e => e.PropertyName == nameof(model.SelectedView))
                .Subscribe(_ =>
                {
                    // Invoke is synchronous and runs on the dispatcher thread, so a model change
                    // raised on a worker thread blocks until the scanned-location fields are
                    // rebuilt. The view also has its own subscription above that recomputes
                    // ViewScansCount, so one view change triggers two refreshes.
                    dispatcher.Invoke(() =>
                    {
                        UpdateScannedLocations();
                        RequestRefresh();
                    });
                }));

            // Also subscribe to the synchronize view model's slabs-in-view count directly
            subscriptions.Add(Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>
                (handler => synchronizeViewModel.PropertyChanged += handler, handler => synchronizeViewModel.PropertyChanged -= handler)
                .Where(e => e.EventArgs.PropertyName == nameof(synchronizeViewModel.TotalSlabsInView))
                .Subscribe(_ =>
                {
                    // This repeats the model handler for the synchronize view model's changes,
                    // because UpdateScannedLocations reads its list.
                    dispatcher.Invoke(() =>
                    {
                        UpdateScannedLocations();
                        RequestRefresh();
                    });
                }));

            // Initial scanned locations calculation (in case events have already fired)
            UpdateScannedLocations();
        }
        #endregion

        #region Counts
        /// <summary>
        /// None of these setters raise PropertyChanged, so bindings pick up new values only through
        /// RefreshRequested or some other refresh.
        /// </summary>
        public int ViewScansCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return viewScansCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { viewScansCount = value; } }
        public int LocalScansCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return localScansCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { localScansCount = value; } }
        public int SlabsInViewCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return slabsInViewCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { slabsInViewCount = value; } }
        public int NotScannedCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return notScannedCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { notScannedCount = value; } }
        public int LocationChangedCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return locationChangedCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { locationChangedCount = value; } }
        public int NoChangeCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return noChangeCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { noChangeCount = value; } }
        public int NotExpectedCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return notExpectedCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { notExpectedCount = value; } }
        public int UnknownCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return unknownCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { unknownCount = value; } }
        public int TotalLocationsCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return totalLocationsCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { totalLocationsCount = value; } }
        public int ScannedLocationsCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return scannedLocationsCount; } [MethodImpl(MethodImplOptions.NoInlining)] private set { scannedLocationsCount = value; } }
        public List<string> ScannedLocationsList { [MethodImpl(MethodImplOptions.NoInlining)] get { return scannedLocationsList; } [MethodImpl(MethodImplOptions.NoInlining)] private set { scannedLocationsList = value; } }

        /// <summary>
        /// True when the four outcome counts together cover every slab in view. For example 10 + 3
        /// + 1 + 0 = 14 against 12 in view is valid, while 11 against 12 is not.
        /// </summary>
        public bool InViewCountsValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var total = NoChangeCount + LocationChangedCount + NotExpectedCount + UnknownCount;
                return total >= SlabsInViewCount;
            }
        }

        /// <summary>
        /// Returns an empty string until the first update runs; after that it shows "[]" for an
        /// empty list or, for example, "[a, b]".
        /// </summary>
        public string ScannedLocationsDisplay => ScannedLocationsList != null ? $"[{string.Join(", ", ScannedLocationsList)}]" : "";
        #endregion

        #region Helpers
        // Compute set of location names (Blk_####) that have been scanned in view (the model's view and the synchronize view model's changes)
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScannedLocations()
        {
            // Scanned locations are counted only while a view is chosen and the change list has
            // items. Otherwise the else branch reports all 500 locations as not scanned.
            if(model.SelectedView != null && synchronizeViewModel.AllChanges.Count > 0)
            {
                // Extract unique location names (Blk_####) that are scanned (not empty)
                // Store them as a list that maintains order (for consistent display)
                var scannedLocations = synchronizeViewModel.AllChanges
                    .Where(s => s.IsAKindOfScan && !string.IsNullOrEmpty(s.NewLocation))
                    .Select(s => s.NewLocation)
                    .Where(loc => !string.IsNullOrEmpty(loc) && !loc.StartsWith("Blk_?"))
                    .Distinct()
                    .OrderBy(loc => loc)
                    .ToList();
            
                // The location names are deduplicated and sorted with the default string comparer.
                // Locations without a value, empty names and names starting with "Blk_?" are left
                // out.
                ScannedLocationsList = scannedLocations;
                ScannedLocationsCount = scannedLocations.Count;
            
                // Calculate total locations count (25 blocks × 20 slots = 500)
                TotalLocationsCount = 500;
            
                // Calculate not scanned count
                NotScannedCount = TotalLocationsCount - ScannedLocationsCount;
            }
            else
            {
                ScannedLocationsList = new List<string>();
                ScannedLocationsCount = 0;
                // The total is fixed at 500 in both branches. If more than 500 distinct names turn
                // up, NotScannedCount goes negative, because it is not clamped.
                TotalLocationsCount = 500;
                NotScannedCount = TotalLocationsCount;
            }
        }
        #endregion

        #region IDisposable
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Exceptions thrown by each Dispose are swallowed so that one failing subscription
            // cannot stop the rest from being released. Clearing the list afterwards makes a
            // second Dispose call do nothing.
            foreach (var d in subscriptions) try { d.Dispose(); } catch { }
            subscriptions.Clear();
        }
        #endregion
    }
}
