using System;
using System.ComponentModel;
using System.Reflection;
using CalvoTia;

namespace GarteLio
{
    /// <summary>
    /// The undo history of a slab in a layout: property changes are applied, collected in the open
    /// transaction and can be reverted or repeated.
    /// </summary>
    public partial class NestSlab
    {
        private CompositeStateChange changeList;

        public event PropertyChangedEventHandler PropertyChanged;

        public void StartTransaction(CompositeStateChange changeList)
        {
            this.changeList = changeList;
        }

        public void EndTransaction()
        {
            changeList = null;
        }

        /// <summary>
        /// Ends the open transaction when it holds no actual change.
        /// </summary>
        public void CancelNullTransactions()
        {
            if (changeList != null && changeList.NoChange)
                EndTransaction();
        }

        public bool InTransaction()
        {
            return changeList != null;
        }

        public bool Update(AbstractStateChange change)
        {
            change.target = this;
            if (!Apply(change, false))
                return false;
            changeList?.Add(change);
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

        /// <summary>
        /// Writes the old (revert) or new value of a property change to this slab and notifies.
        /// </summary>
        private bool Apply(AbstractStateChange change, bool revert)
        {
            PropertyStateChange propertyChange = change as PropertyStateChange;
            PropertyInfo property = propertyChange == null ? null : GetType().GetProperty(propertyChange.PropertyName);
            if (property == null || !property.CanWrite)
                return false;
            property.SetValue(this, revert ? propertyChange.before : propertyChange.after);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyChange.PropertyName));
            return true;
        }

        public void Dispose()
        {
            changeList = null;
        }
    }
}
