using TelbeRo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ObtaNor.LiveScan
{
    #region StateManager

    /// <summary>
    /// Centralized state manager for SlabChange operations
    /// </summary>
    public class StateManager : IDisposable
    {
        /// <summary>
        /// Master list of changes; AllChanges, the counts and the Find/GetItems queries all read
        /// this list.
        /// </summary>
        private readonly List<SlabChangeViewModel> _listA = new List<SlabChangeViewModel>();
        /// <summary>
        /// Kept alongside _listA: items are added to and removed from both together, but
        /// ClearAllChanges and AddItemDirect treat them differently.
        /// </summary>
        private readonly List<SlabChangeViewModel> _listB = new List<SlabChangeViewModel>();
        /// <summary>
        /// Both queue methods add here; whether an item is placed or removed is decided later from
        /// its IsDeleted flag, not from which method queued it.
        /// </summary>
        private readonly List<SlabChangeViewModel> _pending = new List<SlabChangeViewModel>();

        /// <summary>
        /// Recursion is allowed so a callback invoked under the write lock can take the lock again
        /// on the same thread.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        private readonly PropertyChangedEventHandler _itemPropertyChanged;
        /// <summary>
        /// Arguments are the current list, the affected items, an action name ("Add", "Remove" or
        /// "Clear"), a flag and two integers; this class always passes false, 0, 0.
        /// </summary>
        private readonly Action<List<SlabChangeViewModel>, List<SlabChangeViewModel>, string, bool, int, int> _collectionChanged;

        private bool _disposed;

        public StateManager(
            PropertyChangedEventHandler itemPropertyChangedCallback,
            Action<List<SlabChangeViewModel>, List<SlabChangeViewModel>, string, bool, int, int> collectionChangedCallback)
        {
            _itemPropertyChanged = itemPropertyChangedCallback;
            _collectionChanged = collectionChangedCallback;
        }

        /// <summary>
        /// Read without taking the lock, unlike the queue and update methods.
        /// </summary>
        public int AllChangesCount => _listA.Count;

        /// <summary>
        /// Gets a read-only view of all changes
        /// </summary>
        public IReadOnlyList<SlabChangeViewModel> AllChanges => _listA.AsReadOnly();

        /// <summary>
        /// Throws InvalidOperationException when the list is empty, because Min has no element to
        /// return.
        /// </summary>
        public DateTime ScanStartDate => _listA.Select(change => change.Timestamp).Min();
        public int TotalScanned => _listA.Count(slab => slab.IsAKindOfScan);

        public void QueueForInsertion(SlabChangeViewModel change)
        {
            if (change == null) return;

            _lock.EnterWriteLock();
            try
            {
                // Reference check, so queuing the same object twice adds it once; a different
                // object with the same ScanID is still added.
                if (!_pending.Contains(change))
                    _pending.Add(change);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public void QueueForDeletion(SlabChangeViewModel change)
        {
            if (change == null) return;

            _lock.EnterWriteLock();
            try
            {
                if (!_pending.Contains(change))
                    _pending.Add(change);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Applies every queued change in a single write-locked batch and then empties the queue;
        /// on every path it returns true.
        /// </summary>
        public bool ProcessQueuedChanges()
        {
            _lock.EnterWriteLock();
            try
            {
                if (_pending.Count < 1) return true;

                var itemsToProcess = _pending.ToList();
                itemsToProcess.RemoveAll(change => change == null);

                if (itemsToProcess.Any())
                {
                    // Break into placed and deleted group
                    var placedItems = itemsToProcess.Where(change => !change.IsDeleted).ToList();
                    // Items are split by IsDeleted at processing time, so an item queued for
                    // insertion but marked deleted before this call is removed instead.
                    var deletedItems = itemsToProcess.Where(change => change.IsDeleted).ToList();

                    if (placedItems.Any())
                    {
                        foreach (var change in placedItems)
                        {
                            // Contains checks guard against double insertion, but the handler on
                            // the next line is attached on each pass, so re-queuing an item
                            // already in the list subscribes it again.
                            if (!_listA.Contains(change)) _listA.Add(change);
                            if (!_listB.Contains(change)) _listB.Add(change);
                            change.PropertyChanged += _itemPropertyChanged;
                        }
                        // One notification per batch, sent while the write lock is still held, so
                        // the callback sees _listA in its final state.
                        _collectionChanged?.Invoke(_listA, placedItems, "Add", false, 0, 0);
                    }

                    if (deletedItems.Any())
                    {
                        foreach (var change in deletedItems.ToList())
                        {
                            // Removal matches on ScanID rather than reference, so any entry with
                            // the same scan id is removed, even a different object.
                            _listA.RemoveAll(existing => existing.ScanID == change.ScanID);
                            _listB.RemoveAll(existing => existing.ScanID == change.ScanID);
                            change.PropertyChanged -= _itemPropertyChanged;
                        }
                        _collectionChanged?.Invoke(_listA, deletedItems, "Remove", false, 0, 0);
                    }

                    _pending.Clear();
                    return true;
                }

                // No items to process, clear pending list
                _pending.Clear();
                return true;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Clears all changes and unregisters property changed handlers
        /// </summary>
        public void ClearAllChanges()
        {
            // Only items in _listA are unsubscribed; items that are only in _listB keep their
            // handler.
            _lock.EnterWriteLock();
            try
            {
                // Unregister all items
                foreach (var change in _listA)
                {
                    change.PropertyChanged -= _itemPropertyChanged;
                }

                // Clear the lists
                _listA.Clear();
                _listB.Clear();
                _collectionChanged?.Invoke(_listA, new List<SlabChangeViewModel>(), "Clear", false, 0, 0);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Executes an action with read access to all the data
        /// </summary>
        public async Task WithAllChanges(bool readOnly, Action<List<SlabChangeViewModel>> action)
        {
            // Add a small delay to allow other operations to proceed
            await Task.Yield();

            // Read mode lets several queries run at once; write mode is needed when the action
            // changes the list.
            if (readOnly) _lock.EnterReadLock();
            else _lock.EnterWriteLock();

            try
            {
                // The action receives the live list, not a copy, so it must not keep the reference
                // after it returns.
                action(_listA);
            }
            finally
            {
                if (readOnly) _lock.ExitReadLock();
                else _lock.ExitWriteLock();
            }
        }

        public async Task<SlabChangeViewModel> FindExistingItem(Guid scanid)
        {
            SlabChangeViewModel existingItem = null;

            await WithAllChanges(true, allChanges =>
            {
                // Items for which IsNew() is true are skipped, so a change that has just been
                // added cannot be found by scan id.
                existingItem = allChanges.FirstOrDefault(item => !item.IsNew() && item.ScanID == scanid);
            });

            return existingItem;
        }

        public async Task<SlabChangeViewModel> FindExistingItem(string barcode)
        {
            SlabChangeViewModel existingItem = null;

            await WithAllChanges(true, allChanges =>
            {
                // Barcode match is exact and case-sensitive; the first eligible item wins when
                // several share a PlateID.
                existingItem = allChanges.FirstOrDefault(item => !item.IsNew() && item.Barcode == barcode);
            });

            return existingItem;
        }

        public void UpdateExistingItem(
            SlabChangeViewModel existingItem,
            string newLocation,
            DateTime timestamp,
            string username)
        {
            if (existingItem == null) return;

            _lock.EnterWriteLock();
            try
            {
                // Temporarily unregister to prevent double-handling
                existingItem.PropertyChanged -= _itemPropertyChanged;

                // Update properties
                existingItem.NewLocation = newLocation;
                existingItem.Timestamp = timestamp;
                existingItem.MarkModified();
            }
            finally
            {
                _lock.ExitWriteLock();
            }

            // Re-register after exiting lock
            _lock.EnterWriteLock();
            try
            {
                // Taking the lock again is separate from the update, so another writer may run
                // between the two steps while the item has no handler.
                existingItem.PropertyChanged += _itemPropertyChanged;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public async Task<List<SlabChangeViewModel>> GetItemsWhere(Func<SlabChangeViewModel, bool> predicate)
        {
            var result = new List<SlabChangeViewModel>();

            await WithAllChanges(true, allChanges =>
            {
                // ToList copies the matches while the lock is held, so the caller gets a list it
                // can safely iterate afterwards.
                result = allChanges.Where(predicate).ToList();
            });

            return result;
        }

        /// <summary>
        /// Gets all slabs that need status changes processed (all items with status change type)
        /// </summary>
        public async Task<List<SlabChangeViewModel>> GetSlabsForStatusChange()
        {
            var items = new List<SlabChangeViewModel>();

            await WithAllChanges(true, allChanges =>
            {
                // Get all items that have status changes (any change type with status data)
                items = allChanges.Where(c =>
                    !c.IsDeleted &&
                    c.IsStatusChanged).ToList();
            });

            return items;
        }

        /// <summary>
        /// Adds a direct item without change tracking (used for initial load)
        /// </summary>
        public void AddItemDirect(SlabChangeViewModel item)
        {
            // Adds to _listA only, without a duplicate check, notification or handler, so later
            // property changes on this item are not reported.
            _lock.EnterWriteLock();
            try
            {
                _listA.Add(item);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Adds a handler to an event's backing delegate, which is passed by ref so the combined
        /// delegate is written back to the owner's field.
        /// </summary>
        public static void RegisterHandler<T>(ref Action<T> handlers, Action<T> handler)
        {
            handlers += handler;
        }

        public static void UnregisterHandler<T>(ref Action<T> handlers, Action<T> handler)
        {
            handlers -= handler;
        }

        public void Dispose()
        {
            if (_disposed) return;
            // Disposing more than once is allowed; a second call does nothing because of the
            // _disposed guard.
            try { _lock?.Dispose(); } catch { }
            _disposed = true;
        }
    }
    #endregion
}
