/*
 * Keeps one filtered view over a shared slab collection that shows only rows whose Classification
 * matches the one given at construction. It lets a grid select, restatus, undo and export those
 * rows. Queries, commands and exports walk the filtered view rather than Source, so rows of other
 * classifications are left alone. Refresh re-applies the filter; it runs after construction, after
 * ApplyStatus and from the live handlers. GoLive(true) hooks Source and row change events and
 * starts a 450 ms dispatcher timer that keeps re-raising the column-enable flags. GoLive(false)
 * removes the filter-refresh and row-property handlers and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using OfficeOpenXml;                 // EPPlus: NuGet "EPPlus"
using Prism.Commands;
using Prism.Mvvm;

// alias so we can use the Microsoft.Win32 dialog by its friendly name
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Single-classification grid model (Add / Missing / Conflict / None).
    /// Hosts CollectionView (filtering/selection), status choices, and actions:
    /// Select/Deselect/Apply/Export, plus "Live" behavior.
    /// </summary>
    public class SlabSyncList : BindableBase, IEnumerable<SlabChangeViewModel>
    {
        public string TabTitle
        {
            get => tabTitle;
            set => SetProperty(ref tabTitle, value);
        }
        private string tabTitle;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        private string title;

        /// <summary>Filtered view bound to the grid.</summary>
        public CollectionView Slabs
        {
            get => collectionView;
            private set => SetProperty(ref collectionView, value);
        }
        private CollectionView collectionView;
        private CollectionViewSource viewSource;

        /// <summary>
        /// Any only asks IsEmpty, while Count walks the whole filtered view once; before the view
        /// exists they give false and 0.
        /// </summary>
        public bool Any => collectionView != null && !collectionView.IsEmpty;
        public int Count => collectionView != null ? collectionView.Cast<object>().Count() : 0;

        /// <summary>
        /// The rows the list shows (those of its classification), in the view's order.
        /// </summary>
        public IEnumerator<SlabChangeViewModel> GetEnumerator() =>
            (collectionView?.Cast<SlabChangeViewModel>() ?? Enumerable.Empty<SlabChangeViewModel>()).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public bool IsProcessing
        {
            get => isProcessing;
            private set => SetProperty(ref isProcessing, value);
        }
        private bool isProcessing;

        public double ProcessingProgress
        {
            get => progress;
            private set => SetProperty(ref progress, value);
        }
        private double progress;

        /// <summary>
        /// Choices for the status combobox; the constructor rejects null.
        /// </summary>
        public List<string> Statuses
        {
            get => statuses;
            set => SetProperty(ref statuses, value);
        }
        private List<string> statuses;

        /// <summary>
        /// Set from the grid's status combobox; ApplyStatus copies it onto every visible row, and
        /// the CSV writes it on every line.
        /// </summary>
        public string SelectedStatus
        {
            get => selectedStatus;
            set => SetProperty(ref selectedStatus, value);
        }
        private string selectedStatus;

        public DelegateCommand SelectAllCommand { get; private set; }
        public DelegateCommand DeselectAllCommand { get; private set; }
        public DelegateCommand UndoChangesCommand { get; private set; }
        public DelegateCommand ExportCommand { get; private set; }
        public DelegateCommand ApplyStatusCmd { get; private set; }

        /// <summary>
        /// Applies SelectedStatus to every visible row in the filtered collection.
        /// </summary>
        public void ApplyStatus()
        {
            if (collectionView == null) return;

            foreach (var slab in collectionView.OfType<SlabChangeViewModel>())
            {
                // A null SelectedStatus is copied as is, so NewStatus becomes null on every
                // visible row.
                slab.NewStatus = SelectedStatus;
            }

            // Refresh the view so the grid reflects new values:
            Refresh();
        }

        /// <summary>
        /// On an empty view All returns true, so AllSelected is true while AnySelected is false and
        /// NoneSelected is true. These values are recomputed on each read, so whoever changes
        /// Selected must raise them, as the select commands do.
        /// </summary>
        public bool AllSelected => collectionView?.Cast<SlabChangeViewModel>().All(i => i.Selected) ?? false;
        public bool AnySelected => collectionView?.Cast<SlabChangeViewModel>().Any(i => i.Selected) ?? false;
        public bool NoneSelected => !AnySelected;
        public bool AnyChanged => collectionView?.Cast<SlabChangeViewModel>().Any(i => i.IsStatusChanged) ?? false;

        /// <summary>
        /// Shared with the caller; this list never adds or removes rows itself, it only filters
        /// them.
        /// </summary>
        public ObservableCollection<SlabChangeViewModel> Source { get; }
        public ChangeType Classification { get; }

        private readonly DispatcherTimer scanTimer;
        /// <summary>
        /// Read by enableApp and Source_CollectionChanged; it is false until GoLive(true), so the
        /// timer and the enable refresh stay idle at first.
        /// </summary>
        private volatile bool liveMode = false; // set by Go Live / Stop Live

        public SlabSyncList(ChangeType classification,
                                ObservableCollection<SlabChangeViewModel> slabSource,
                                List<string> statuses,
                                Dispatcher dispatcher)
        {
            // A null source, statuses or dispatcher fails here, before the view or the timer is
            // built.
            Source = slabSource ?? throw new ArgumentNullException(nameof(slabSource));
            Classification = classification;
            Statuses = statuses ?? throw new ArgumentNullException(nameof(statuses));
            dispatch = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));

            // Show all rows of this classification.
            viewSource = new CollectionViewSource { Source = Source };
            // The view starts over all of Source; the Refresh call below installs the
            // classification filter so the view shows only matching rows from the start.
            Slabs = viewSource.View as CollectionView;
            Refresh();

            // Wire commands
            SelectAllCommand = new DelegateCommand(() =>
            {
                // Each command works on the filtered view only, so rows of other classifications
                // keep their Selected and status values.
                if (Slabs == null) return;
                foreach (SlabChangeViewModel slab in Slabs)
                    slab.Selected = true;
                // AllSelected, AnySelected and NoneSelected are computed, so they are raised by
                // hand after the loop or bound controls keep their old values.
                RaisePropertyChanged(nameof(AllSelected)); RaisePropertyChanged(nameof(AnySelected)); RaisePropertyChanged(nameof(NoneSelected));
            });

            DeselectAllCommand = new DelegateCommand(() =>
            {
                if (Slabs == null) return;
                foreach (SlabChangeViewModel slab in Slabs)
                    slab.Selected = false;
                RaisePropertyChanged(nameof(AllSelected)); RaisePropertyChanged(nameof(AnySelected)); RaisePropertyChanged(nameof(NoneSelected));
            });

            UndoChangesCommand = new DelegateCommand(() =>
            {
                if (Slabs == null) return;
                // Each visible row undoes its own status change; no list property is raised
                // afterwards.
                foreach (SlabChangeViewModel slab in Slabs)
                    slab.UndoStatusChange();
            });

            ApplyStatusCmd = new DelegateCommand(ApplyStatus);
            ExportCommand = new DelegateCommand(Export);

            // Background poller to feed incoming scans into the collection (UI thread)
            scanTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(450) };
            // Ticks come about twice a second, but enableApp returns early unless liveMode is set.
            scanTimer.Tick += ScanTimer_Tick;

            // A new DispatcherTimer is not running yet, so this only confirms the list stays idle
            // until GoLive(true).
            disableApp();
        }

        private readonly Dispatcher dispatch;

        #region Live polling



        /// <summary>
        /// Feed scanned slabs into this list until you call GoLive(false).
        /// Signature must match existing callers: GoLive(true)/GoLive(false).
        /// </summary>
        public void GoLive(bool enable)
        {
            // Set first so that the handlers and enableApp below see the new mode.
            liveMode = enable;
            // Enabling attaches three Source.CollectionChanged handlers: one posts RefreshEnables
            // through the dispatcher, one re-applies the filter, and one hooks PropertyChanged on
            // added rows. The loop hooks rows that are already present.
            if (enable)
            {
                // Track source collection changes to reflect updates in this grid
                Source.CollectionChanged += Source_CollectionChanged;

                // If slab ViewModels implement INotifyPropertyChanged, watch them too
                Source.CollectionChanged += OnSourceCollectionChanged;
                foreach (var slab in Source)
                    if (slab is System.ComponentModel.INotifyPropertyChanged npc)
                        npc.PropertyChanged += OnSlabPropertyChanged;

                // Newly added slabs should be watched too
                Source.CollectionChanged += (_, e) =>
                {
                    // NewItems is null for Remove and Reset, so only added or replacing rows get
                    // hooked.
                    if (e.NewItems != null)
                        foreach (var o in e.NewItems.OfType<System.ComponentModel.INotifyPropertyChanged>())
                            o.PropertyChanged += OnSlabPropertyChanged;
                };
                // Subscribed to source additions — grid refresh happens via Source.CollectionChanged,

                enableApp();
            }
            else
            {
                // Unsubscribe
                Source.CollectionChanged -= OnSourceCollectionChanged;
                // Disabling detaches the filter-refresh handler and each current row's property
                // handler; Source_CollectionChanged stays attached but does nothing once liveMode
                // is false.
                foreach (var slab in Source)
                    if (slab is System.ComponentModel.INotifyPropertyChanged npc)
                        npc.PropertyChanged -= OnSlabPropertyChanged;

                // Stops the timer, so no further enable refresh runs while idle.
                disableApp();
            }
        }

        private void OnSourceCollectionChanged(object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Keep in sync when rows are added/removed/replaced in the Source collection
            Refresh();
        }

        /// <summary>
        /// A change to any property of a hooked row, not only Classification, re-runs the filter
        /// over the whole view.
        /// </summary>
        private void OnSlabPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change of a slab re-evaluates the filter
            Refresh();

        }

        /// <summary>Re-evaluate the filter predicate on the CollectionView.</summary>
        public void Refresh()
        {
            // Null only if the view source did not give a CollectionView.
            if (Slabs == null) return;

            // The predicate is reassigned and then re-run, so rows whose Classification changed
            // since the last call move into or out of view.
            Slabs.Filter = Filter;
            Slabs.Refresh();
        }

        // Central filter. Keep it cheap and purely client-side.
        private bool Filter(object target)
        {
            // Any other item type is hidden. For example, in a list built for Unexpected, a row
            // whose Classification becomes LocationChanged drops out at the next Refresh.
            if (!(target is SlabChangeViewModel model)) return false;

            return model.Classification == Classification;
        }

        private void Source_CollectionChanged(object sender,
             System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // BeginInvoke queues the refresh on the dispatcher, so the notifications run after the
            // collection change has finished rather than inside it.
            if (liveMode) dispatch.BeginInvoke(new Action(RefreshEnables));
        }

        private void RefreshEnables()
        {
            // Raising each flag makes bound columns re-run their getters; the getters themselves
            // hold the rules.
            RaisePropertyChanged(nameof(SelectEnabled));
            RaisePropertyChanged(nameof(StatusEnabled));
            RaisePropertyChanged(nameof(IDEnabled));
            RaisePropertyChanged(nameof(FromEnabled));
            RaisePropertyChanged(nameof(ToEnabled));
            RaisePropertyChanged(nameof(MaterialEnabled));
            RaisePropertyChanged(nameof(NameEnabled));
            RaisePropertyChanged(nameof(TimeEnabled));
        }
        #endregion

        #region Filtering

        public bool SelectEnabled
        {
            // True when at least one visible row is unselected; false on an empty view.
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => j.Selected == false) ?? false;
            set { } // dummy so binding updates re-run the getter
        }

        public bool StatusEnabled
        {
            // True when at least one visible row is selected, so status editing follows selection.
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => j.Selected == true) ?? false;
            set { }
        }

        #region Individual Square Selection Enable
        /// <summary>
        /// Each column flag is true when any visible, unselected row passes its test. ID needs a
        /// scanned row that is not new, From needs a new scanned row whose classification is not
        /// final, To needs a row that is neither new nor scanned, and Material additionally needs
        /// LocationChanged.
        /// </summary>
        public bool IDEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => !j.IsNew() && j.IsAKindOfScan &&
                                                              j.Selected == false) ?? false;
            set { }
        }

        public bool FromEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => j.IsNew() && j.IsAKindOfScan &&
                                                              j.Selected == false && !j.IsClassificationFinal) ?? false;
            set { }
        }

        public bool ToEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => !j.IsNew() && !j.IsAKindOfScan &&
                                                              j.Selected == false) ?? false;
            set { }
        }

        public bool MaterialEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => !j.IsNew() && j.IsAKindOfScan && j.Classification == ChangeType.LocationChanged &&
                                                              j.Selected == false) ?? false;
            set { }
        }

        /// <summary>
        /// Name and Time use the same test as ID, so the three flags always agree.
        /// </summary>
        public bool NameEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => !j.IsNew() && j.IsAKindOfScan && 
                                                              j.Selected == false) ?? false;
            set { }
        }

        public bool TimeEnabled
        {
            get => Slabs?.Cast<SlabChangeViewModel>().Any(j => !j.IsNew() && j.IsAKindOfScan &&
                                                              j.Selected == false) ?? false;
            set { }
        }
        #endregion
        #endregion
        #region Export (CSV / XLSX)

        /// <summary>Export the current filtered view to an Excel transfer file next to the chosen file.</summary>
        private void Export()
        {
            // An empty view exports nothing, so no dialog opens for an empty tab.
            if (Slabs == null || !Any) return;
            // The suggested name is Title, or "Slabs" when Title is null, followed by a
            // yyyyMMdd_HHmmss time stamp.
            var dlg = new SaveFileDialog
            {
                Filter = "pdf files (*.pdf)|*.pdf",
                Title = $"Export {(Title ?? "Slabs")}",
                DefaultExt = ".pdf",
                AddExtension = true,
                FileName = $"{(Title ?? "Slabs")}_{DateTime.Now:yyyyMMdd_HHmmss}"
            };

            if (dlg.ShowDialog() != true) return;

            var fileName = dlg.FileName;
            // Only the folder of the chosen path matters to ExportXLSX.
            ExportXLSX(fileName);
        }

        public void ExportXLSX(string fileName)
        {
            // The workbook always goes to a fixed "scan Xfer.xlsx" in a "scan XFer" subfolder of
            // that folder; CreateDirectory does nothing when the folder exists.
            var xferFol = Path.Combine(Path.GetDirectoryName(fileName), "scan XFer");
            Directory.CreateDirectory(xferFol);
            var xferFile = Path.Combine(xferFol, "scan Xfer.xlsx");

            var xcelFile = new FileInfo(xferFile);
            // An existing transfer file is deleted first, so each export writes a new workbook
            // rather than opening the old one.
            if (xcelFile.Exists) xcelFile.Delete();

            using (var package = new ExcelPackage(xcelFile))
            {
                // Title serves as both the sheet name and the tab name WriteRow maps, so it must
                // be set.
                var xcelSheet = package.Workbook.Worksheets.Add(Title);
                // Data rows start at 2 because row 1 holds the header; WriteRow advances row by
                // one per item.
                var row = 2;
                WriteRow(xcelSheet, this, this.Title, ref row);
                package.Save();
            }
        }

        private void WriteRow(ExcelWorksheet sheet, SlabSyncList list, string tabName, ref int row)
        {
            
            // The column A header depends on the tab: "Missing" gives Id, "Added" NId, "Conflict"
            // SC, and "Unsynced" NRSC; any other title is written unchanged.
            var cel = tabName.Equals("Missing") ? "Id" : 
                      tabName.Equals("Added") ?   "NId" : 
                      tabName.Equals("Conflict") ? "SC" :
                      tabName.Equals("Unsynced") ? "NRSC" : tabName;
                       
            sheet.Cells[1, 1].Value = cel;
            sheet.Cells[1, 2].Value = "stat";
            sheet.Cells[1, 3].Value = "key";
            // With no visible rows, only the three header cells are written.
            if (list.Count > 0)
            {
                var items = list.Slabs.Cast<SlabChangeViewModel>().ToList();
                var idIdx = 3; // C column

                // The column C header stays "key" when any row has a location and becomes "kId"
                // when none does but any has an id; "is string" here is just a non-null test.
                if (items.Any(j => j.NewLocation is string))
                    sheet.Cells[1, 3].Value = "key"; // done above.  Just a placeholder here
                else if (items.Any(j => j.SlabUID.HasValue))
                    sheet.Cells[1, 3].Value = "kId"; // alt key well as number for missing

                // Row 1 then receives the current user name in column B and, in column C, the
                // first row's location or, failing that, the first id.
                sheet.Cells[row - 1, 2].Value = Environment.UserName;
                if (items.Any(j => j.NewLocation is string))
                    sheet.Cells[row - 1, 3].Value = items.First(j => j.NewLocation is string).NewLocation;
                else if (items.Any(j => j.SlabUID.HasValue))
                    sheet.Cells[row - 1, 3].Value = items.First(j => j.SlabUID.HasValue).SlabUID;
                // Rows are ordered by location and then by slab id, both descending, so rows with equal locations
                // end up together.
                foreach (var item in items.OrderByDescending(k => k.NewLocation).ThenByDescending(l => l.SlabUID))
                {
                    // Each item is compared with column C of the row just above it: the same
                    // location, or, with no location, the same id or an empty cell. On a match,
                    // one row is inserted at row - 1, pushing that row and all rows below it down
                    // by one before the item is written at row.
                    if (item.NewLocation != null && item.NewLocation.Equals(sheet.Cells[row - 1, idIdx].Value) ||
                        (item.NewLocation == null && Equals(sheet.Cells[row - 1, idIdx].Value, item.SlabUID)) ||
                        (item.NewLocation == null && sheet.Cells[row - 1, idIdx].Value == null))
                        sheet.InsertRow(row - 1, 1); // insert a row before row-1 to avoid two headers

                    sheet.Cells[row, 1].Value = item.Barcode;
                    sheet.Cells[row, 2].Value = item.NewStatus;
                    // An empty location counts as none here, so column C gets the id instead; a
                    // list can thus mix locations and ids in one column.
                    if (string.IsNullOrEmpty(item.NewLocation))
                        sheet.Cells[row, 3].Value = item.SlabUID;
                    else
                        sheet.Cells[row, 3].Value = item.NewLocation;
                    row += 1;
                }
            }
        }

        /// <summary>Export current filtered rows to CSV (UTF-8 w/ BOM).</summary>
        public void ExportCSV(string path)
        {
            // The file is overwritten, not appended to, and starts with a UTF-8 byte order mark.
            using (var sw = new StreamWriter(path, false, new System.Text.UTF8Encoding(true)))
                EmitCsv(sw);
        }

        private void EmitCsv(StreamWriter sw)
        {
            foreach (SlabChangeViewModel slab in Slabs)
            {
                // Six fields per visible row and no header line: barcode, new status, the list's
                // SelectedStatus (the same on every line), location, then 1 or 0 for Selected and
                // IsStatusChanged. Null values come out as empty fields.
                sw.WriteLine(string.Join(",", new[]
                {
                    slab.Barcode,
                    slab.NewStatus,
                    SelectedStatus,  // datagrid combobox status
                    slab.NewLocation,
                    slab.Selected ? "1" : "0",
                    slab.IsStatusChanged ? "1" : "0"
                }));
            }
        }

        #endregion
        #region Disposal
        public void Dispose()
        {
            // Scan Timer cleanup
            try
            {
                // Stops the timer and detaches the tick handler so it no longer calls into this
                // list; any exception here is swallowed.
                if (scanTimer.IsEnabled) scanTimer.Stop();
                scanTimer.Tick -= ScanTimer_Tick;
                scanTimer.IsEnabled = false;
            }
            catch { /* no-op*/
                }
        }
        #endregion
        #region Enable Lock Options
        private void ScanTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the flags are re-raised and started again afterwards, so
            // the next tick comes a full interval after this one.
            scanTimer.Stop();
            enableApp();
            scanTimer.Start();
        }

        private bool AllowIdChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => !j.IsNew() && j.IsAKindOfScan && j.Selected == false)
                .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.NotScanned) ?? false;
        }

        private bool AllowFromChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => j.IsNew() && j.IsAKindOfScan && j.Selected == false)
                        .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.Unexpected) ?? false;
        }

        private bool AllowToChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => !j.IsNew() && !j.IsAKindOfScan && j.Selected == false)
                        .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.NotScanned) ?? false;
        }

        private bool AllowMaterialChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => !j.IsNew() && j.IsAKindOfScan && j.Selected == false)
                        .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.LocationChanged) ?? false;
        }

        private bool AllowNameChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => !j.IsNew() && j.IsAKindOfScan && j.Selected == false)
                        .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.LocationChanged) ?? false;
        }

        private bool AllowTimeChange()
        {
            return Slabs?.Cast<SlabChangeViewModel>().Where(j => !j.IsNew() && j.IsAKindOfScan && j.Selected == false)
                        .Any(j => !j.IsClassificationFinal && j.Classification == ChangeType.LocationChanged) ?? false;
        }

        /// <summary>
        /// Stops the live poll; the list keeps its rows.
        /// </summary>
        private void disableApp()
        {
            scanTimer.Stop();
        }

        /// <summary>
        /// While live: re-reads which columns the grid lets the user edit and keeps the poll running.
        /// </summary>
        private void enableApp()
        {
            // Outside live mode, neither the flags nor the timer change.
            if (!liveMode) return;
            RefreshEnables();
            // Starts only when idle, since both GoLive(true) and each tick come through here.
            if (!scanTimer.IsEnabled) scanTimer.Start();
        }
        #endregion
    }
}
