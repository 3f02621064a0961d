/*
 * Keeps a list whose inserts, removals and item replacements each become a command object, applied
 * through one private Apply method and recorded so they can be undone and redone. Update applies a
 * new command and stores it either in the open transaction or as a single-change HistoryState in
 * the History tracker. Revert and Repeat run a stored command backward or forward again without
 * recording it, and the commands call back into them through their target. StartTransaction and
 * EndTransaction group several changes into one history state, and can share the same change list
 * with elements that track their own changes. A second pair of classes does the same for one boxed
 * value, but records only into an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Net.Mail;
using System.Text;

namespace CalvoTia
{
    /// <summary>
    /// A class maintainging a list of state changes indicating how to convert a entity object from one state to another
    /// </summary>
    public class StateTrackingList<T> : IAbstractStateChangeOriginator
    {
        /// <summary>
        /// Receives each recorded change; when null, changes made outside a transaction are applied
        /// but kept nowhere for undo.
        /// </summary>
        History commandTracker;
        /// <summary>
        /// Where changes are collected while a transaction is open: either historyState's change
        /// list or a list supplied by the caller; null means no transaction.
        /// </summary>
        CompositeStateChange currentTransaction;
        /// <summary>
        /// Set only by the parameterless StartTransaction; EndTransaction hands it to the tracker
        /// if it holds any change.
        /// </summary>
        HistoryState historyState;

        /// <summary>
        /// The list's commands apply again (redo) and undo through the list that made them,
        /// without being recorded again.
        /// </summary>
        abstract class ListCommand : AbstractStateChange
        {
            /// <summary>
            /// target is the list that StateTrackingList.Update assigned when the command was first
            /// applied.
            /// </summary>
            public override bool Update()
            {
                AbstractStateChange change = this;
                return target.Repeat(ref change);
            }

            public override bool Revert()
            {
                return target.Revert(this);
            }
        }

        /// <summary>
        /// Replaces the element at index; it keeps both values so the change can be undone, and
        /// later changes to the same index can be merged into it.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("change index:{index}, before:{before}, after:{after}")]
        class ModifyOneSubItemCommand : ListCommand
        {
            public T after;
            public T before;
            public int index;
            /// <summary>
            /// Reads the current element as the before value, so the index must be valid here;
            /// List&lt;T&gt;'s indexer throws ArgumentOutOfRangeException otherwise.
            /// </summary>
            public ModifyOneSubItemCommand(StateTrackingList<T> list, int itemIndex, T value)
            {
                before = list.XMLElements[itemIndex];
                after = value;
                index = itemIndex;
            }

            /// <summary>
            /// Takes the before value explicitly instead of reading the list; Clone uses this so a
            /// copy keeps both values as they are.
            /// </summary>
            public ModifyOneSubItemCommand(StateTrackingList<T> list, int itemIndex, T value, T current)
            {
                before = current;
                after = value;
                index = itemIndex;
            }

            public override bool NoChange
            {
                get
                {
                    // The static object.Equals compares null values without throwing; a command
                    // that sets an element to an equal value counts as no change.
                    return Equals(before, after);
                }
            }

            public override object Clone()
            {
                return new ModifyOneSubItemCommand((StateTrackingList<T>)target, index, after, before);
            }

            /// <summary>
            /// Merges a later change of the same kind on the same target and index by taking its
            /// after value; this command's before value is kept.
            /// </summary>
            public override bool Combine(AbstractStateChange change)
            {
                // Only a command of the same runtime type on the same list and index is merged.
                // Example: a->b at index 2 followed by b->c at index 2 becomes a->c.
                if (this.GetType() == change.GetType() && target == change.target && index == ((ModifyOneSubItemCommand)change).index)
                {
                    after = ((ModifyOneSubItemCommand)change).after;
                    // if add a->b,c->d => a->d, if add a->b, b->a => nothing
                    return true;
                }

                return false;
            }

            public override string ToString()
            {
                return string.Format("change index:{0}, before:{1}, after:{2}", index, before, after);
            }
        }

        /// <summary>
        /// Removes the element at index and keeps its value so Revert can reinsert it there; a
        /// removal always changes the list, so NoChange is always false.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("remove index:{index}, value{value}")]
        class RemoveOneElementCommand : ListCommand
        {
            public T value;
            public int index;
            public RemoveOneElementCommand(StateTrackingList<T> list, int itemIndex)
            {
                value = list.XMLElements[itemIndex];
                index = itemIndex;
            }
            public RemoveOneElementCommand(StateTrackingList<T> list, int itemIndex, T removedValue)
            {
                value = removedValue;
                index = itemIndex;
            }

            public override bool NoChange
            {
                get
                {
                    return false;
                }
            }

            public override object Clone()
            {
                return new RemoveOneElementCommand((StateTrackingList<T>)target, index, value);
            }

            public override string ToString()
            {
                return string.Format("remove index:{0}, value{1}", index, value);
            }
        }


        /// <summary>
        /// Inserts value at index; NoChange is always false because an insert always changes the
        /// list.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("insert index:{index}, value{value}")]
        class InsertNewElementCommand : ListCommand
        {
            public T value;
            public int index;
            public InsertNewElementCommand(StateTrackingList<T> list, int itemIndex, T value)
            {
                this.value = value;
                index = itemIndex;
            }

            public override bool NoChange
            {
                get
                {
                    return false;
                }
            }

            public override object Clone()
            {
                return new InsertNewElementCommand((StateTrackingList<T>)target, index, value);
            }

            public override string ToString()
            {
                return string.Format("insert index:{0}, value{1}", index, value);
            }
        }


        /// <summary>
        /// Backing storage; XMLElements exposes this same list, so code that changes it directly
        /// creates no command and raises no event.
        /// </summary>
        List<T> internalElements;
        public List<T> XMLElements { get => internalElements; set => internalElements = value; }

        /// <summary>
        /// Both constructors start with an empty list; without a tracker, changes outside a
        /// transaction are not recorded.
        /// </summary>
        public StateTrackingList()
        {
            commandTracker = null;
            internalElements = new List<T>();
        }

        public StateTrackingList(History commandTracker = null)
        {
            this.commandTracker = commandTracker;
            internalElements = new List<T>();
        }

        /// <summary>
        /// Replaces the tracker for later changes only; changes already recorded stay where they
        /// were.
        /// </summary>
        public void SetCommandTracker(History commandTracker)
        {
            this.commandTracker = commandTracker;
        }

        /// <summary>
        /// Empties the storage directly: no command is created, so the clearing is not recorded and
        /// no change event is raised.
        /// </summary>
        public void Clear()
        {
            internalElements.Clear();
        }

        public T Read(int index)
        {
            return internalElements[index];
        }
        public int Count { get { return internalElements.Count; } }
        public int IndexOf(T t)
        {
            return internalElements.IndexOf(t);
        }
        /// <summary>
        /// Removes only the first element equal to t, by List&lt;T&gt;.IndexOf equality; does
        /// nothing when none is found.
        /// </summary>
        public void Remove(T t)
        {
            int index = IndexOf(t);
            if (index >= 0) RemoveAt(index);
        }
        /// <summary>
        /// Appending is recorded as an insert at index Count, so undoing it removes the last
        /// element.
        /// </summary>
        public void Add(T t)
        {
            Insert(Count, t);
        }

        public void ModifyItem(int index, T newValue)
        {
            // The command captures the current element as its before value before Update replaces
            // it.
            ModifyOneSubItemCommand command = new ModifyOneSubItemCommand(this, index, newValue);
            Update(command);
        }

        public bool ModifyItem(T target, T newValue)
        {
            // Returns false and records nothing when target is not in the list; only the first
            // match is replaced.
            int index = IndexOf(target);
            if (index >= 0) ModifyItem(index, newValue);
            return index >= 0;
        }

        public void Insert(int index, T t)
        {
            InsertNewElementCommand command = new InsertNewElementCommand(this, index, t);
            Update(command);
        }

        public void RemoveAt(int index)
        {
            RemoveOneElementCommand command = new RemoveOneElementCommand(this, index);
            Update(command);
        }

        public T this[int index]
        {
            get
            {
                // Bounds are checked here, so an out-of-range index throws
                // IndexOutOfRangeException rather than the list's own exception.
                if (index < Count && index >= 0)
                {
                    return internalElements[index];
                }
                throw new System.IndexOutOfRangeException();
            }
            set
            {
                if (index < Count && index >= 0)
                {
                    // Assignment through the indexer is recorded as a modify command and can be
                    // undone.
                    ModifyItem(index, value);
                }
                else
                {
                    throw new System.IndexOutOfRangeException();
                }
            }
        }

        public T[] ToArray()
        {
            // Returns a copy, so later changes to the list do not show in the array.
            List<T> ret = new List<T>(internalElements);
            return ret.ToArray();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<T> AsReadOnly()
        {
            // The read-only view wraps a snapshot, not the live list, so it does not follow later
            // changes.
            List<T> readOnlyList = new List<T>(internalElements);
            return readOnlyList.AsReadOnly();
        }
        public void ForEach(Action<T> action)
        {
            // Runs the action over a copy, so the action may change the list without breaking the
            // enumeration.
            AsReadOnly().ToList().ForEach(action);
        }

        public bool Contains(T item)
        {
            return internalElements.Contains(item);
        }

        public bool InTransaction()
        {
            return currentTransaction != null;
        }

        /// <summary>
        /// Collects the following changes into one history state, added to the command tracker by
        /// EndTransaction.
        /// </summary>
        public void StartTransaction()
        {
            // A fresh HistoryState replaces any unfinished earlier one, and its StateChanges
            // becomes the collecting list.
            historyState = new HistoryState();
            StartTransactionInternal(historyState.StateChanges);
        }

        private void StartTransactionInternal(CompositeStateChange changeList)
        {
            currentTransaction = changeList;
        }
        public void StartTransaction(CompositeStateChange changeList)
        {
            // A call with one argument resolves to this overload, which passes false so elements
            // are left alone.
            StartTransaction(changeList, false);
        }

        /// <summary>
        /// Collects the following changes into changeList; with startSubItemTransactions the items
        /// that track their own changes collect into it too.
        /// </summary>
        public void StartTransaction(CompositeStateChange changeList, bool startSubItemTransactions = false)
        {
            // No HistoryState is created here, so the changes are collected only in the caller's
            // changeList.
            StartTransactionInternal(changeList);
            if (startSubItemTransactions)
            {
                // Each element that is itself an originator collects into the same changeList, so
                // one undo step can cover both list and element changes.
                foreach (IAbstractStateChangeOriginator item in internalElements.OfType<IAbstractStateChangeOriginator>())
                {
                    item.StartTransaction(changeList);
                }
            }
        }
        private void EndTransactionInternal()
        {
            // The state is handed over only when there is a tracker and at least one change, so an
            // empty transaction leaves no undo step; both fields are cleared either way.
            if (historyState != null && commandTracker != null && historyState.StateChangeCount > 0)
            {
                commandTracker.AddState(historyState);
            }
            historyState = null;
            currentTransaction = null;
        }
        public void EndTransaction()
        {
            EndTransaction(false);
        }

        public void EndTransaction(bool endSubItemTransactions = false)
        {
            if (endSubItemTransactions)
            {
                // Elements' transactions end before the list's own, each through its parameterless
                // EndTransaction.
                foreach (IAbstractStateChangeOriginator item in internalElements.OfType<IAbstractStateChangeOriginator>())
                {
                    item.EndTransaction();
                }
            }
            EndTransactionInternal();
        }

        /// <summary>
        /// Clears any null transactions without adding to command stack
        /// </summary>
        public void CancelNullTransactions()
        {
            // Only a transaction with no effective change is dropped; one holding changes stays
            // open.
            if (currentTransaction != null && currentTransaction.NoChange)
            {
                historyState = null;
                currentTransaction = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public delegate void OnListChanged();
        public event OnListChanged ListChanged;

        private void RaiseListChanged()
        {
            if (ListChanged != null)
            {
                ListChanged();
            }
        }
        /// <summary>
        /// Applies a change to the list and records it: in the open transaction, else as one state
        /// of the command tracker.
        /// </summary>
        public bool Update(AbstractStateChange change)
        {
            // The list becomes the command's target, so later undo and redo through the command
            // come back to this list.
            change.target = this;
            // A command type this list does not handle gets false from Apply and is neither
            // applied nor recorded.
            if (!Apply(change, false))
            {
                return false;
            }
            // With neither a transaction nor a tracker, the change stays applied but cannot be
            // undone.
            if (currentTransaction != null)
            {
                currentTransaction.Add(change);
            }
            else if (commandTracker != null)
            {
                commandTracker.AddState(new HistoryState(change));
            }
            return true;
        }

        /// <summary>
        /// Undo the last command 
        /// </summary>
        public bool Revert(AbstractStateChange change)
        {
            // Applies the inverse without recording, so undoing adds no history. Commands must be
            // reverted newest first, because each stored index refers to the list as it was when
            // that command ran.
            return Apply(change, true);
        }

        /// <summary>
        /// Repeat the last command that was undone
        /// </summary>
        public bool Repeat(ref AbstractStateChange change)
        {
            // change is passed by ref but is not reassigned here.
            return Apply(change, false);
        }

        /// <summary>
        /// Makes the list change of a command, or (revert) its inverse, and raises the change
        /// events.
        /// </summary>
        private bool Apply(AbstractStateChange change, bool revert)
        {
            if (change is InsertNewElementCommand insert)
            {
                // Undoing an insert removes whatever sits at the recorded index, which is the
                // inserted value only if later changes were already undone.
                if (revert) internalElements.RemoveAt(insert.index);
                else internalElements.Insert(insert.index, insert.value);
            }
            else if (change is RemoveOneElementCommand remove)
            {
                // Example: on [a, b, c], RemoveAt(1) stores value b and index 1; applying gives
                // [a, c], and reverting inserts b at 1, giving [a, b, c] again.
                if (revert) internalElements.Insert(remove.index, remove.value);
                else internalElements.RemoveAt(remove.index);
            }
            else if (change is ModifyOneSubItemCommand modify)
            {
                // Reverting restores before and applying sets after; the index must still be in
                // range.
                internalElements[modify.index] = revert ? modify.before : modify.after;
            }
            else
            {
                return false;
            }
            // Events follow every successful change: new ones, undo and redo alike.
            RaiseListChanged();
            // "Item[]" is the property name that data binding conventionally uses to signal that
            // indexer values changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            return true;
        }

        public override string ToString()
        {

            StringBuilder stringBuilder = new StringBuilder();

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// A Boxed Value gets handled as a changeable parameter
    /// </summary>
    /// <typeparam name="T">Type of parameter that can track changes</typeparam>
    [System.Diagnostics.DebuggerDisplay("before:{before}, after{after}")]
    public class SimplePropertyStateChangeT<T> : AbstractStateChange
    {
        /// <summary>
        /// Value restored by Revert; afterState is the value set by applying or redoing.
        /// </summary>
        public T beforeState;
        public T afterState;

        /// <summary>
        /// The target is set here at construction; SimpleStateChangeOriginator.Update sets it again
        /// to itself.
        /// </summary>
        public SimplePropertyStateChangeT(IAbstractStateChangeOriginator target, T before, T after)
        {
            this.target = target;
            beforeState = before;
            afterState = after;
        }

        public override bool NoChange
        {
            // object.Equals tolerates null values; equal before and after values mean the change
            // does nothing.
            get { return Equals(beforeState, afterState); }
        }

        public override object Clone()
        {
            return new SimplePropertyStateChangeT<T>(target, beforeState, afterState);
        }

        /// <summary>
        /// Sets the after state again through the target (redo), without recording it again.
        /// </summary>
        public override bool Update()
        {
            AbstractStateChange change = this;
            return target.Repeat(ref change);
        }

        public override bool Revert()
        {
            return target.Revert(this);
        }
    }
    /// <summary>
    /// A templated field of T "boxed" in a class that is command aware to allow for
    /// We need a single point of origin in order to create combine actions in a CommandList 
    /// if there are multiple changes to the same field
    /// </summary>
    /// <typeparam name="T">type of field to box</typeparam>
    public class SimpleStateChangeOriginator<T> : IAbstractStateChangeOriginator
    {
        private T boxedValue;

        /// <summary>
        /// Caller-supplied change list that Update appends to; when null, changes are applied but
        /// not recorded.
        /// </summary>
        private CompositeStateChange currentTransaction;


        public SimpleStateChangeOriginator()
        {
        }

        public SimpleStateChangeOriginator(T boxedValue)
        {
            this.boxedValue = boxedValue;
        }

        /// <summary>
        /// Reads the boxed value; casting a null reference throws NullReferenceException.
        /// </summary>
        public static explicit operator T(SimpleStateChangeOriginator<T> t)
        {
            return t.boxedValue;
        }

        /// <summary>
        /// Converting a T creates a new originator with no transaction open.
        /// </summary>
        public static implicit operator SimpleStateChangeOriginator<T>(T t)
        {
            return new SimpleStateChangeOriginator<T>(t);
        }

        public T BoxedValue
        {
            get { return boxedValue; }
            // Setting BoxedValue directly records nothing and raises no PropertyChanged; only
            // Update goes through the change machinery.
            set { boxedValue = value; }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public bool InTransaction()
        {
            return currentTransaction != null;
        }

        public void StartTransaction(CompositeStateChange changeList)
        {
            // The list stays owned by the caller, and this class has no history tracker of its
            // own.
            currentTransaction = changeList;
        }
        public void EndTransaction()
        {
            // Only drops the reference; the collected changes remain in the caller's list.
            currentTransaction = null;
        }
        public void CancelNullTransactions()
        {
            if (currentTransaction != null && currentTransaction.NoChange)
            {
                currentTransaction = null;
            }
        }
        /// <summary>
        /// Sets the boxed value to the change's after state and records the change in the open
        /// transaction.
        /// </summary>
        public bool Update(AbstractStateChange change)
        {
            change.target = this;
            if (!Apply(change, false))
            {
                return false;
            }
            // Without an open transaction, the new value is set but recorded nowhere.
            currentTransaction?.Add(change);
            return true;
        }
        public bool Revert(AbstractStateChange change)
        {
            return Apply(change, true);
        }
        public bool Repeat(ref AbstractStateChange change)
        {
            return Apply(change, false);
        }

        private bool Apply(AbstractStateChange change, bool revert)
        {
            // A change of any other type, including a SimplePropertyStateChangeT for a different
            // T, is rejected with false.
            SimplePropertyStateChangeT<T> valueChange = change as SimplePropertyStateChangeT<T>;
            if (valueChange == null)
            {
                return false;
            }
            boxedValue = revert ? valueChange.beforeState : valueChange.afterState;
            // PropertyChanged is raised on every apply, even when the new value equals the old
            // one.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BoxedValue)));
            return true;
        }

    }
}
