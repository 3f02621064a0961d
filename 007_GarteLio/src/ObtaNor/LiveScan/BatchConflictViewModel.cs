/*
 * Holds one batch conflict event for display. The constructor copies the event's unsynced journal
 * entries into a list sorted by timestamp. Read-only properties expose that list, its count, a
 * summary text and the last committed batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// ViewModel for batch conflict detection and resolution during job advance
    /// </summary>
    public class BatchConflictViewModel : BindableBase
    {
        private LiveScanModel.BatchConflictEvent _conflictEvent;
        private List<UnsyncedScanInfo> _unsyncedScansList;

        /// <summary>
        /// A null event throws ArgumentNullException. A null UnsyncedEntries makes Select throw.
        /// OrderBy is stable, so scans with equal timestamps keep their journal order.
        /// </summary>
        public BatchConflictViewModel(LiveScanModel.BatchConflictEvent conflictEvent)
        {
            _conflictEvent = conflictEvent ?? throw new ArgumentNullException(nameof(conflictEvent));

            // Convert LiveScanJournal.JournalEntry list to UnsyncedScanInfo
            _unsyncedScansList = conflictEvent.UnsyncedEntries
                .Select(entry => new UnsyncedScanInfo
                {
                    Timestamp = entry.Timestamp,
                    Barcode = entry.Barcode,
                    Location = entry.Location,
                    ScanType = entry.ScanType
                })
                .ToList()
                .OrderBy(scan => scan.Timestamp)
                .ToList();
        }

        #region Properties

        public string ViewName => "Batch Advance: Conflicted Scans";

        public LiveScanModel.BatchInfo LastCommittedBatch => _conflictEvent.LastCommittedBatch;

        public int UnsyncedScanCount => _unsyncedScansList.Count;

        /// <summary>
        /// For example, three entries give "3 unsynced scan(s) with changes detected".
        /// </summary>
        public string ConflictSummary => $"{_unsyncedScansList.Count} unsynced scan(s) with changes detected";

        /// <summary>
        /// Null when the event carries no committed batch.
        /// </summary>
        public string CommittedTimeRange => _conflictEvent.LastCommittedBatch?.BatchTimeStampString;

        public List<UnsyncedScanInfo> UnsyncedScansList
        {
            get => _unsyncedScansList;
            private set => SetProperty(ref _unsyncedScansList, value);
        }

        #endregion
    }
}
