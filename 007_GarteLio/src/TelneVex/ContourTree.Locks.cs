using System.ComponentModel;
using GarteLio;
using System.Runtime.CompilerServices;

namespace TelneVex
{
    /// <summary>
    /// The tree's walking delegates, its read and modification locks and its change notice.
    /// </summary>
    public partial class ContourTree
    {
        /// <summary>
        /// Visits a node; answering true stops the walk there.
        /// </summary>
        public delegate bool NodePredicate(ref ContourNode node);

        /// <summary>
        /// Visits every node.
        /// </summary>
        public delegate void NodeAction(ref ContourNode node);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A selected contour of the tree, as snapping steps through them.
        /// </summary>
        internal class Entry
        {
            public Entry(NestContour contour)
            {
                Contour = contour;
            }

            public NestContour Contour { get; }
        }

        /// <summary>
        /// Takes the read lock; the lock is recursive, so a thread that already holds the tree
        /// (reading or modifying) reads on. The reason names the caller's job.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LockTreeRead(string reason)
        {
            this.containerLocker.EnterReadLock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnlockTreeRead()
        {
            // Reset may have replaced the lock while it was held; only a lock this thread holds is left.
            if (this.containerLocker.IsReadLockHeld)
                this.containerLocker.ExitReadLock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LockTreeModification(string reason)
        {
            this.containerLocker.EnterWriteLock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnlockTreeModification()
        {
            if (this.containerLocker.IsWriteLockHeld)
                this.containerLocker.ExitWriteLock();
        }
    }
}
