using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Data.SqlClient;

namespace SSAdmin.Model
{
	/// <summary>
	/// One description edit as a Before and After PropertySet pair.
	/// </summary>
	public class MigrationItem : BindableBase, IComparable, IComparable<MigrationItem>
	{
		PropertySet before;
		PropertySet after;
		string optionalFinish = string.Empty;

		public MigrationItem(PropertySet before = null, PropertySet after = null)
		{
			Before = before ?? new PropertySet();
			After = after ?? new PropertySet();
		}

		#region INotifyPropertyChanged proxy
		public PropertySet Before
		{
			get => before;
			set
			{
				// Unhook from the outgoing set before replacing it, so a discarded set can no
				// longer raise HasChanges here.
				if (before != null) before.PropertyChanged -= OnPropertyChanged;
				if (SetProperty(ref before, value))
				{
					RaisePropertyChanged(nameof(HasChanges));
				}
				// Hook the new set after assignment; also re-hooks when SetProperty saw no change,
				// after the unhook above.
				if (before != null) before.PropertyChanged += OnPropertyChanged;
			}
		}

		public PropertySet After
		{
			get => after;
			set
			{
				if (after != null) after.PropertyChanged -= OnPropertyChanged;
				if (SetProperty(ref after, value))
				{
					RaisePropertyChanged(nameof(HasChanges));
				}
				if (after != null) after.PropertyChanged += OnPropertyChanged;
			}
		}

		/// <summary>
		/// Only the four description fields affect HasChanges; other property names are ignored.
		/// </summary>
		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Material": RaisePropertyChanged(nameof(HasChanges)); break;
				case "Manufacturer": RaisePropertyChanged(nameof(HasChanges)); break;
				case "Product": RaisePropertyChanged(nameof(HasChanges)); break;
				case "Name": RaisePropertyChanged(nameof(HasChanges)); break;
			}
		}
		#endregion // INotifyPropertyChanged proxy

		public string OptionalFinish
		{
			// A null assigned through the setter still reads back as empty.
			get => optionalFinish ?? string.Empty;
			set
			{
				if (SetProperty(ref optionalFinish, value))
				{
					RaisePropertyChanged(nameof(HasChanges));
				}
			}
		}

		public bool HasOptionalFinish => !string.IsNullOrEmpty(OptionalFinish);
		/// <summary>
		/// An item with no Before name is treated as a new After entry.
		/// </summary>
		public bool NewAfter => string.IsNullOrEmpty(Before.Name);

		/// <summary>
		/// True when the After description differs from the Before one or a finish is to be added.
		/// </summary>
		public bool HasChanges() {return Before.CompareTo(After) != 0 || HasOptionalFinish;}
		/// <summary>
		/// Gives the command the Before and After fields (null as DBNull) and the finish; false
		/// when the item changes nothing, so there is nothing to run.
		/// </summary>
		public bool UpdateSQLParameters(SqlCommand cmd)
		{
			cmd.Parameters.Clear();
			for (int level = 0; level < 4; level++)
			{
				string field = levelNames[level];
				cmd.Parameters.AddWithValue("@Before" + field, (object)Before.GetValueAtLevel(level) ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@After" + field, (object)After.GetValueAtLevel(level) ?? DBNull.Value);
			}
			cmd.Parameters.AddWithValue("@Finish", OptionalFinish);
			return HasChanges();
		}

		static readonly string[] levelNames = { "Material", "Manufacturer", "Product", "Name" };
		/// <summary>
		/// The tree shows the After description: material, manufacturer, product, name by level.
		/// </summary>
		public string GetValueAtLevel(int level) {return After.GetValueAtLevel(level);}
		public void SetValueAtLevel(int level, string value) {After.SetValueAtLevel(level, value);}
		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is MigrationItem item) return CompareTo(item);
			return -1; // not equal
		}
		/// <summary>
		/// Orders by Before, then by After.
		/// </summary>
		public int CompareTo(MigrationItem other)
		{
			if (other == null) return 1;
			int result = Before.CompareTo(other.Before);
			if (result == 0) result = After.CompareTo(other.After);
			return result;
		}
		public override string ToString() {return $"{Before} -> {After}";}
		/// <summary>
		/// A new item that starts and ends at this one's After description.
		/// </summary>
		public MigrationItem CloneFinal() {return new MigrationItem(After.Clone(), After.Clone());}
	}
}
