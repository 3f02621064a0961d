// Stands in for QuantumBitDesigns.Core.ObservableList<T>, not served here: a working list that raises
// CollectionChanged and PropertyChanged (Count, Item[]) on every change.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuantumBitDesigns.Core
{
    public class ObservableList<T> : ObservableCollection<T>
    {
        public ObservableList() { }

        public ObservableList(IEnumerable<T> collection) : base(collection) { }
    }
}
