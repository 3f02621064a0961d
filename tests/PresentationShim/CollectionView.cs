using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace System.Windows.Data
{
    // Test-only: the filtered view the live scan's sync lists show their rows through. The filter
    // is applied as the view is read, so Refresh has nothing to redo.
    public class CollectionView : ICollectionView
    {
        private readonly IEnumerable source;

        public CollectionView(IEnumerable collection) => source = collection;

        public virtual Predicate<object> Filter { get; set; }

        public virtual bool IsEmpty => !this.Cast<object>().Any();

        public virtual void Refresh() { }

        public IEnumerator GetEnumerator() => source.Cast<object>().Where(item => Filter == null || Filter(item)).GetEnumerator();

        public IEnumerable SourceCollection => source;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event EventHandler CurrentChanged;
        public event CurrentChangingEventHandler CurrentChanging;
        public bool CanFilter => true;
        public bool CanGroup => false;
        public bool CanSort => false;
        public CultureInfo Culture { get; set; }
        public object CurrentItem => null;
        public int CurrentPosition => -1;
        public ObservableCollection<GroupDescription> GroupDescriptions => null;
        public ReadOnlyObservableCollection<object> Groups => null;
        public bool IsCurrentAfterLast => false;
        public bool IsCurrentBeforeFirst => true;
        public SortDescriptionCollection SortDescriptions => null;
        public bool Contains(object item) => this.Cast<object>().Contains(item);
        public IDisposable DeferRefresh() => throw new NotSupportedException();
        public bool MoveCurrentTo(object item) => false;
        public bool MoveCurrentToFirst() => false;
        public bool MoveCurrentToLast() => false;
        public bool MoveCurrentToNext() => false;
        public bool MoveCurrentToPosition(int position) => false;
        public bool MoveCurrentToPrevious() => false;
    }

    // Test-only: makes a CollectionView over its Source.
    public class CollectionViewSource
    {
        public object Source { get; set; }

        public ICollectionView View => Source is IEnumerable items ? new CollectionView(items) : null;
    }
}
