/*
 * Holds the four description fields (material, manufacturer, product, name) with change
 * notification. Sets can be ordered field by field and read or written by level index 0–3. That
 * index order is the one the tree levels and the SQL parameter names use.
 */
using Prism.Mvvm;
using System;

namespace SSAdmin.Model
{
	public class PropertySet : BindableBase, IComparable, IComparable<PropertySet>
	{
		string _product;
		string _manuf;
		string _material;
		string _name;
		public string Material { get => _material; set => SetProperty(ref _material, value); }
		public string Manufacturer { get => _manuf; set => SetProperty(ref _manuf, value); }
		public string Product { get => _product; set => SetProperty(ref _product, value); }
		public string Name { get => _name; set => SetProperty(ref _name, value); }

		/// <summary>
		/// Writes the fields directly, so construction raises no change notifications.
		/// </summary>
		public PropertySet( string material=null, string manufacturer=null, string product=null, string name=null )
		{
			_material = material;
			_manuf = manufacturer;
			_product = product;
			_name = name;
		}

		/// <summary>
		/// Returns a separate instance with the same four strings, so later edits to either do not
		/// affect the other.
		/// </summary>
		public PropertySet Clone()
		{
			return new PropertySet( _material, _manuf, _product, _name );
		}

		#region IComparable
		public int CompareTo( object obj )
		{
			if (obj == null) return 1;

			if (obj is PropertySet ps)
			{
				return CompareTo(ps);
			}
			else
			{
				// Any non-PropertySet makes this instance sort first.
				return -1; // not equal
			}
		}
		public int CompareTo( PropertySet other )
		{
			if ( other == null ) return 1;

			// The first differing field decides, in the order material, manufacturer, product,
			// name. string.Compare is culture-sensitive and places null before any string, and two
			// nulls compare equal.
			int result = string.Compare( _material, other._material );
			if ( result == 0 ) result = string.Compare( _manuf, other._manuf );
			if ( result == 0 ) result = string.Compare( _product, other._product );
			if ( result == 0 ) result = string.Compare( _name, other._name );
			return result;
		}
		#endregion // IComparable

		public string GetValueAtLevel(int level)
		{
			switch (level)
			{
				case 0: return _material;
				case 1: return _manuf;
				case 2: return _product;
				case 3: return _name;
				// Levels outside 0–3 read as an empty string, and SetValueAtLevel ignores them.
				default: return "";
			}
		}
		public void SetValueAtLevel(int level, string value)
		{
			switch (level)
			{
				case 0: Material = value; break;
				case 1: Manufacturer = value; break;
				case 2: Product = value; break;
				case 3: Name = value; break;
			}
		}

		#region object overrides
		public override string ToString()
		{
			// Only name and manufacturer appear, as "Black (Acme)"; this text prefixes each error
			// line written by ProcessChanges5.
			return $"{_name} ({_manuf})";
		}
		#endregion // object overrides
	}
}
