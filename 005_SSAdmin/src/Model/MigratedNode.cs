/*
 * Presents one MigrationItem at one tree level. Value is read live from the item's After set, and
 * it is re-announced when the item's whole Before or After set is replaced.
 */
using Prism.Mvvm;

namespace SSAdmin.Model
{
	public class MigratedNode : BindableBase
	{
		int depth;
		MigrationItem item;

		public MigratedNode(int level, MigrationItem source)
		{
			depth = level;
			item = source;
			item.PropertyChanged += Item_PropertyChanged;
		}

		/// <summary>
		/// Field edits inside a set reach here only as HasChanges, which raises nothing.
		/// </summary>
		private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Before": RaisePropertyChanged("Value"); break;
				case "After": RaisePropertyChanged("Value"); break;
			}
		}

		public string Value => item.GetValueAtLevel(depth);
		public MigrationItem SourceItem => item;
		/// <summary>
		/// 0 to 3 as assigned by BuildTree; 3 marks a leaf.
		/// </summary>
		public int Level => depth;

		#region object overrides
		public override string ToString()
		{
			return item.GetValueAtLevel(depth);
		}
		#endregion // object overrides
	}
}
