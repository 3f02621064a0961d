using System.Windows.Threading;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Builds the synchronize view model's lists: one classification of the model's changes each.
    /// </summary>
    public static class SlabSyncHelpers
    {
        /// <summary>
        /// Set while a large commit runs.
        /// </summary>
        public static bool IsProcessingLargeOperation { get; set; }

        public static SlabSyncList CreateSyncList(LiveScanModel model, ChangeType classification)
        {
            return new SlabSyncList(classification, model.AllChanges, model.Statuses, Dispatcher.CurrentDispatcher);
        }
    }
}
