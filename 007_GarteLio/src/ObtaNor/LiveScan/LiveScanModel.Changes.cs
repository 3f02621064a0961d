using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// The live-scan model's changes: the scans accepted into the state manager and the journal,
    /// the list the screens show and the status validation.
    /// </summary>
    public partial class LiveScanModel
    {
        private string _username;
        private string _selectedView;

        /// <summary>
        /// Every change of the session, as the grids show it; follows the state manager's list.
        /// </summary>
        public ObservableCollection<SlabChangeViewModel> AllChanges { get; } = new ObservableCollection<SlabChangeViewModel>();

        public string Username
        {
            get => _username;
            set
            {
                var old = _username;
                _username = value;
                RepCommandParameters.workingRep = value;
                RaiseModelPropertyChanged(nameof(Username), old, value);
            }
        }

        /// <summary>
        /// The scans journalled so far, in the order they came.
        /// </summary>
        public IReadOnlyList<LiveScanJournal.JournalEntry> JournalEntries => _journal.Entries;

        /// <summary>
        /// The view (location) being counted; scans are recorded against it.
        /// </summary>
        public string SelectedView
        {
            get => _selectedView;
            set
            {
                var old = _selectedView;
                _selectedView = value;
                RaiseModelPropertyChanged(nameof(SelectedView), old, value);
            }
        }

        /// <summary>
        /// Where the slabs now scanned are; a scan moves its slab here.
        /// </summary>
        public string ScanLocation { get; set; }

        /// <summary>
        /// Automatic status validation waits while the model loads.
        /// </summary>
        public bool StatusValidationSuspended { get; private set; }

        private static int GenerateInstanceId()
        {
            return Interlocked.Increment(ref _nextInstanceId);
        }

        private void UpdateStatusValidationAutomaticSuspension()
        {
            StatusValidationSuspended = _inLoad;
        }

        /// <summary>
        /// The state manager's collection callback: the shown list follows its batch, then the
        /// journal change is raised.
        /// </summary>
        private void OnStateChanged(List<SlabChangeViewModel> all, List<SlabChangeViewModel> items, string action, bool isRebuild, int addedCount, int removedCount)
        {
            switch (action)
            {
                case "Add":
                    foreach (var change in items.Where(c => !AllChanges.Contains(c))) AllChanges.Add(change);
                    RaiseJournalChanged(items, null, action, isRebuild, addedCount, removedCount);
                    break;
                case "Remove":
                    foreach (var change in AllChanges.Where(c => items.Any(i => i.ScanID == c.ScanID)).ToList()) AllChanges.Remove(change);
                    RaiseJournalChanged(null, items, action, isRebuild, addedCount, removedCount);
                    break;
                default:
                    AllChanges.Clear();
                    RaiseJournalChanged(null, null, action, isRebuild, addedCount, removedCount);
                    break;
            }
            _slabChangeCollectionChangedHandler?.Invoke(new SlabChangeCollectionChangedEvent
            {
                AddedItems = action == "Add" ? items : null,
                RemovedItems = action == "Remove" ? items : null,
                Timestamp = DateTime.Now,
                Reason = action
            });
        }

        private ErrorManager _errorManager;

        /// <summary>
        /// Takes the errors met while scanning and validating; each one lands in Errors and raises
        /// ErrorCollectionChanged.
        /// </summary>
        public ErrorManager ErrorManager => _errorManager ??= new ErrorManager(OnErrorsChanged);

        /// <summary>
        /// The errors of the session, as the screens list them.
        /// </summary>
        public ObservableCollection<ErrorInfo> Errors { get; } = new ObservableCollection<ErrorInfo>();

        private void OnErrorsChanged(ErrorCollectionChangedEvent e)
        {
            foreach (var error in e.AddedErrors ?? new List<ErrorInfo>()) Errors.Add(error);
            foreach (var error in e.RemovedErrors ?? new List<ErrorInfo>()) Errors.Remove(error);
            _errorCollectionChangedHandler?.Invoke(e);
        }

        /// <summary>
        /// A change's new status is validated at once against the database, unless the model is
        /// loading; what the validation refuses is marked on the change and its summary raised
        /// as the model property ValidationSummary.
        /// </summary>
        private async void OnChangePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseModelPropertyChanged(e.PropertyName, null, sender);
            if (e.PropertyName != nameof(SlabChangeViewModel.NewStatus) || StatusValidationSuspended || !(sender is SlabChangeViewModel change)) return;
            try
            {
                var result = await _journal.Validation.ValidateSingleSlabAsync(change, SelectedView ?? "All");
                _journal.Validation.ApplyValidationResults(new[] { change }, result);
                change.MarkStatusValidationChecked();
                if (result.HasErrors) RaiseModelPropertyChanged(nameof(ValidationSummary), null, GetStatusValidationSummary());
            }
            catch (Exception ex)
            {
                ErrorManager.HandleError(ex, $"Status validation of {change.Barcode} failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies the status dialog's choice: skipping the problematic slabs undoes their status
        /// change; forcing all clears their errors; the other choices change nothing here.
        /// </summary>
        public void ResolveStatusValidation(StatusValidationResolution resolution)
        {
            foreach (var change in AllChanges.Where(c => c.HasStatusValidationError).ToList())
            {
                if (resolution == StatusValidationResolution.SkipProblematic) change.UndoStatusChange();
                if (resolution == StatusValidationResolution.SkipProblematic || resolution == StatusValidationResolution.ForceAll) change.ClearStatusValidationError();
            }
        }

        private void AllScansCollectionChanged()
        {
            RaiseModelPropertyChanged(nameof(_stateManager.TotalScanned), null, _stateManager.TotalScanned);
        }

        /// <summary>
        /// A change whose status change was committed or undone no longer carries its
        /// validation error.
        /// </summary>
        private void ReconcileOneTimeApplyReport()
        {
            foreach (var change in AllChanges.Where(c => c.HasStatusValidationError && !c.IsStatusChanged))
                change.ClearStatusValidationError();
        }

        /// <summary>
        /// Journals the barcode; a slab already in the list is moved to the scan location and
        /// classified again, any other becomes a new change. Then BarcodeAccepted is raised.
        /// </summary>
        private async Task AcceptBarcodeAsync(string barcode, bool manualEntry)
        {
            var now = DateTime.Now;
            var location = ScanLocation;
            _journal.Record(barcode, location, manualEntry ? "Manual" : "Scan", SelectedView, Username, now);

            var existing = await _stateManager.FindExistingItem(barcode);
            if (existing != null)
            {
                _stateManager.UpdateExistingItem(existing, location, now, Username);
                existing.Classification = ChangeType.NoChange;
                existing.ForceReclassification();
            }
            else
            {
                var change = new SlabChangeViewModel(Guid.NewGuid(), null, now, barcode, location, null, ChangeType.NoChange,
                    Username, SelectedView, null, null, now, null, null, null, now);
                change.ForceReclassification();
                _stateManager.QueueForInsertion(change);
                _stateManager.ProcessQueuedChanges();
            }

            _barcodeAcceptedHandler?.Invoke(new BarcodeAcceptedEvent { Barcode = barcode, Location = location, Timestamp = now, ManualEntry = manualEntry });
        }

        /// <summary>
        /// The scans of the view are synchronized: its journal batch is committed.
        /// </summary>
        public void CommitBatch(string viewName)
        {
            foreach (var change in AllChanges.Where(c => c.NewLocation != null && c.WorkingView == viewName))
                change.IsSynchronized = true;
            _journal.Commit(viewName);
        }
    }

    /// <summary>
    /// The user the slab changes are recorded for (the model's Username).
    /// </summary>
    public static class RepCommandParameters
    {
        public static string workingRep { get; set; }
    }
}
