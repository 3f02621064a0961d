using System;
using static ObtaNor.LiveScan.LiveScanJournal;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Event data for journal-driven UI updates
    /// </summary>
    public class JournalChangedEvent
    {
        /// <summary>
        /// Most recent journal entry (null if journal was cleared/reset)
        /// </summary>
        public JournalEntry? NewestEntry { get; set; }

        /// <summary>
        /// Newly applied change ViewModel (null if journal was cleared)
        /// </summary>
        public SlabChangeViewModel? AppliedChange { get; set; }

        /// <summary>
        /// Whether the journal was cleared/reset rather than individual change applied
        /// </summary>
        public bool WasCleared { get; set; }

        /// <summary>
        /// Timestamp when event was generated
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}
