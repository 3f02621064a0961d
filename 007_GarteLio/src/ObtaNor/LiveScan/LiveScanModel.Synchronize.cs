using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// What the synchronize view model reads of the live-scan model: the database's statuses and views, the
    /// counts of the session, and committing or clearing its changes.
    /// </summary>
    public partial class LiveScanModel
    {
        private string _connectionString;
        private DatabaseManager _database;
        private DateTime _scanStartDate = DateTime.Now;

        /// <summary>
        /// The barcode typed in by hand, waiting to be added.
        /// </summary>
        public string ManualScan { get; set; }

        /// <summary>
        /// The statuses a change may take (from the database).
        /// </summary>
        public List<string> Statuses { get; private set; } = new List<string>();

        /// <summary>
        /// The inventory views that can be counted (from the database).
        /// </summary>
        public List<string> InventoryViews { get; private set; } = new List<string>();

        public bool ServerConnected { get; private set; }

        /// <summary>
        /// Connects to the database and loads the user, statuses and inventory views; a failure is kept as an
        /// error. The connection's later state changes raise ServerConnectionChanged.
        /// </summary>
        public void LoadAllData()
        {
            _database = new DatabaseManager(_connectionString);
            _database.ConnectionStateChanged += connected =>
            {
                ServerConnected = connected;
                _serverConnectionChangedHandler?.Invoke(new ServerConnectionChangedEvent { IsConnected = connected, Timestamp = DateTime.Now });
            };
            ServerConnected = _database.IsServerConnected();
            try
            {
                var loaded = _database.InitializeDatabase();
                Username = loaded.Username;
                Statuses = loaded.Statuses;
                InventoryViews = loaded.InventoryViews;
            }
            catch (Exception ex)
            {
                ErrorManager.HandleError(ex);
            }
        }

        /// <summary>
        /// A commit goes ahead when forced or when no status change is refused.
        /// </summary>
        public bool CommitChanges(bool force)
        {
            return force || !HasUnresolvedStatusValidationErrors();
        }

        /// <summary>
        /// Commits the session: the new statuses become the slabs' statuses and the view's scans are
        /// synchronized.
        /// </summary>
        public Task CommitChangesAsync()
        {
            foreach (var change in AllChanges.Where(c => c.IsStatusChanged)) change.StatusChangeCommitted();
            CommitBatch(SelectedView);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Drops every change and every unsynced scan.
        /// </summary>
        public void ClearAll()
        {
            _stateManager.ClearAllChanges();
            _journal.ClearUnsynced(null);
        }

        /// <summary>
        /// Drops the changes this user made.
        /// </summary>
        public void Clear()
        {
            foreach (var change in AllChanges.Where(c => c.Username == Username).ToList())
            {
                change.IsDeleted = true;
                _stateManager.QueueForDeletion(change);
            }
            _stateManager.ProcessQueuedChanges();
        }

        public int LocationChangeSlabCount => AllChanges.Count(c => c.Classification == ChangeType.LocationChanged);

        /// <summary>
        /// The locations (racks) the session scanned slabs in.
        /// </summary>
        public int RackScanCount => AllChanges.Where(c => c.IsAKindOfScan && c.NewLocation != null).Select(c => c.NewLocation).Distinct().Count();

        /// <summary>
        /// Some slab the view holds was not scanned.
        /// </summary>
        public bool MissingRackScans => AllChanges.Any(c => c.Classification == ChangeType.NotScanned);

        public bool ValidScannedLocation => !string.IsNullOrEmpty(ScanLocation);

        /// <summary>
        /// When the session's first scan was taken (now, before any).
        /// </summary>
        public DateTime ScanStartDate => _scanStartDate;

        public bool InvalidScanStartDate => ScanStartDate > DateTime.Now;

        public bool OutdatedScanStartDate => ScanStartDate < DateTime.Now.AddDays(-1);

        public bool VeryOutdatedScanStartDate => ScanStartDate < DateTime.Now.AddDays(-7);

        public void UpdateScanStartDate()
        {
            if (_stateManager.AllChangesCount > 0) _scanStartDate = _stateManager.ScanStartDate;
        }
    }
}
