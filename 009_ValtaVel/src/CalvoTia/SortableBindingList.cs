using System.Collections;
using System.Collections.Generic;
using System.Media;
using CalvoTia;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace CalvoTia {
	/// <summary>
	/// This class is represents a collection that can be sorted (if indexes are used).
	/// </summary>
	/// <typeparam name="T">the type of objects stored in this list</typeparam>
	public class SortableBindingList<T> : System.ComponentModel.BindingList<T> where T : class {
		private bool sorted;
		private System.ComponentModel.ListSortDirection oSortDirection;
		private System.ComponentModel.PropertyDescriptor oPropertyDescriptor;
		/// <summary>
		/// Initializes a <code>List<T></code> for sorting using a <code><see cref="ListSortDescription"/></code>
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortableBindingList() : base() {
		}
		/// <summary>
		/// Intializes a <code>List<T></code> for sorting using a <code><see cref="ListSortDescription"/></code>
		/// using an extisting list
		/// </summary> 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortableBindingList(IList<T> list) : base(list) {
		}
		protected override bool SupportsSortingCore {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// BindingList only forwards sort requests to ApplySortCore when this is true, so
				// bound grids will offer column sorting.
				return true;
			}
		}
		protected override bool IsSortedCore {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return sorted;
			}
		}
		protected override ListSortDirection SortDirectionCore {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return oSortDirection;
			}
		}
		protected override PropertyDescriptor SortPropertyCore {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return oPropertyDescriptor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void RemoveSortCore() {
			sorted = false;
			oPropertyDescriptor = null;
		}

		/// <summary>
		/// Sorts the items by the property's values in the direction asked, and tells the bound
		/// controls the list was reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction) {
			oPropertyDescriptor = prop;
			oSortDirection = direction;
			List<T> items = (List<T>)Items;
			if (direction == ListSortDirection.Ascending)
				items.Sort(CompareAscending);
			else
				items.Sort(CompareDescending);
			sorted = true;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CompareAscending(T first, T second) {
			// Values that are not comparable are compared by their text; nulls come first.
			object a = oPropertyDescriptor.GetValue(first), b = oPropertyDescriptor.GetValue(second);
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			return a is System.IComparable comparable && a.GetType() == b.GetType() ? comparable.CompareTo(b) : string.Compare(a.ToString(), b.ToString(), System.StringComparison.CurrentCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CompareDescending(T first, T second) {
			return -CompareAscending(first, second);
		}
	}
}
