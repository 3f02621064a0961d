using System;
using System.Collections.Generic;
using System.Linq;
using GarteLio.GallevanDatabase;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Settings of the live-scan journal: the database its status validation asks.
    /// </summary>
    public class LiveScanJournalConfig
    {
        public string ConnectionString { get; set; } = DatabaseConnection.GetConnectionString() ?? string.Empty;
    }

    /// <summary>
    /// The journal of the live scan: every accepted barcode in the order it came, until its batch
    /// is committed. The slab changes themselves are the model's; the journal reads them for the
    /// status validation report.
    /// </summary>
    public class LiveScanJournal
    {
        /// <summary>
        /// One accepted scan.
        /// </summary>
        public class JournalEntry
        {
            public DateTime Timestamp { get; set; }
            public string Barcode { get; set; }
            public string Location { get; set; }
            public string ScanType { get; set; }
            public string ViewName { get; set; }
            public string Username { get; set; }
            public bool IsSynced { get; set; }
        }

        private readonly List<JournalEntry> _entries = new List<JournalEntry>();
        private readonly Func<IEnumerable<SlabChangeViewModel>> _changes;

        public LiveScanJournal(LiveScanJournalConfig config, Func<IEnumerable<SlabChangeViewModel>> changes)
        {
            _changes = changes;
            Validation = new SlabStatusValidationService(config.ConnectionString);
        }

        /// <summary>
        /// The service that checks the status changes against the database.
        /// </summary>
        public SlabStatusValidationService Validation { get; }

        public IReadOnlyList<JournalEntry> Entries => _entries.AsReadOnly();

        public JournalEntry Newest => _entries.LastOrDefault();

        public JournalEntry Record(string barcode, string location, string scanType, string viewName, string username, DateTime timestamp)
        {
            var entry = new JournalEntry { Timestamp = timestamp, Barcode = barcode, Location = location, ScanType = scanType, ViewName = viewName, Username = username };
            _entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// The scans of a view (of every view when viewName is null) not yet committed.
        /// </summary>
        public List<JournalEntry> GetUnsyncedEntries(string viewName)
        {
            return _entries.Where(e => !e.IsSynced && (viewName == null || e.ViewName == viewName)).ToList();
        }

        /// <summary>
        /// Marks the view's unsynced scans committed.
        /// </summary>
        public void Commit(string viewName)
        {
            GetUnsyncedEntries(viewName).ForEach(e => e.IsSynced = true);
        }

        /// <summary>
        /// Drops the unsynced scans of a view (of every view when viewName is null).
        /// </summary>
        public void ClearUnsynced(string viewName)
        {
            _entries.RemoveAll(e => !e.IsSynced && (viewName == null || e.ViewName == viewName));
        }

        public bool HasUnresolvedStatusValidationErrors()
        {
            return Validation.HasUnresolvedValidationErrors(_changes());
        }

        public ValidationSummary GetStatusValidationSummary()
        {
            return Validation.CreateValidationSummary(_changes());
        }
    }
}
