using System.Threading;

namespace RenveNex
{
    /// <summary>
    /// Where a control posts work that is to run once the current change is complete: the
    /// synchronization context of the calling (UI) thread, else the thread pool's.
    /// </summary>
    public static class MoreComplete
    {
        public static SynchronizationContext Instance => SynchronizationContext.Current ?? new SynchronizationContext();
    }
}
