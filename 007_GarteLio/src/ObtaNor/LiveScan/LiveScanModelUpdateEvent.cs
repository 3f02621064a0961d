using System;
using System.Collections.Generic;
using System.Linq;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Event fired when current scan selection changes
    /// </summary>
    public class ScanFocusChangedEvent
    {
        /// <summary>
        /// PreviousScan or NewScan may be null, since nothing here requires either to be set.
        /// </summary>
        public SlabChangeViewModel PreviousScan { get; set; }
        public SlabChangeViewModel NewScan { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Event fired when scanning state changes (start/stop)
    /// </summary>
    public class ScanningStateChangedEvent
    {
        public bool IsActive { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>
    /// Event fired when Live Scan server connection state changes
    /// </summary>
    public class ServerConnectionChangedEvent
    {
        public bool IsConnected { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Event fired when synchronization status changes
    /// </summary>
    public class SynchronizationStateChangedEvent
    {
        public bool InProgress { get; set; }
        public string Status { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Event fired when collection data changes
    /// </summary>
    public class CollectionChangedEvent
    {
        public string CollectionName { get; set; }
        public string ChangeType { get; set; }
        /// <summary>
        /// AffectedItem is typed object, so consumers must cast it according to CollectionName and
        /// ChangeType, which are free-form strings with no fixed set of values.
        /// </summary>
        public object AffectedItem { get; set; }
        public int NewCount { get; set; }
    }

    /// <summary>
    /// Event fired when SlabChanges collection is modified (added/deleted/updated entries)
    /// </summary>
    public class SlabChangeCollectionChangedEvent
    {
        /// <summary>
        /// The three lists start null unless the publisher sets them, so a consumer must check each
        /// one for null before iterating.
        /// </summary>
        public List<SlabChangeViewModel> AddedItems { get; set; }
        public List<SlabChangeViewModel> RemovedItems { get; set; }
        public List<SlabChangeViewModel> UpdatedItems { get; set; }
        public DateTime Timestamp { get; set; }
        public string Reason { get; set; }
        
        // Progress tracking
        public bool IsProgressBatch { get; set; } = false; // true if this is a batch of progress updates
        /// <summary>
        /// Zero is the default when no total is set, so a consumer computing a fraction from
        /// ItemsProcessedSoFar must check for zero before dividing.
        /// </summary>
        public int TotalItemsInOperation { get; set; } = 0; // total items being processed
        public int ItemsProcessedSoFar { get; set; } = 0;  // items processed so far
    }

    /// <summary>
    /// Event fired when model properties change
    /// </summary>
    public class ModelPropertyChangedEvent
    {
        /// <summary>
        /// Values are boxed as object, so readers must know each key's type and cast it themselves.
        /// </summary>
        public Dictionary<string, object> ChangedProperties { get; set; }
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The (first) property that changed.
        /// </summary>
        public string PropertyName => ChangedProperties?.Keys.FirstOrDefault();
    }

    /// <summary>
    /// Event fired when ErrorInfos collection is modified
    /// </summary>
    public class ErrorCollectionChangedEvent
    {
        public List<ErrorInfo> AddedErrors { get; set; }
        public List<ErrorInfo> RemovedErrors { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// NewCount is a separate field, so it need not equal any count derived from the added and
        /// removed lists.
        /// </summary>
        public int NewCount { get; set; }
    }

    /// <summary>
    /// Event fired when Settings are modified
    /// </summary>
    public class SettingsUpdateEvent
    {
        public string SettingName { get; set; }
        public object Value { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
