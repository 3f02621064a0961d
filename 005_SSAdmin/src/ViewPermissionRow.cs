/*
 * Holds one row of a permission grid: a name, a description, four permission strings for Create,
 * Read, Update and Delete, and a default flag for each. The indexer, IsDefault and SetDefault map
 * index 0 to 3 onto those four in that order, so callers can loop over the columns. Any other
 * index throws IndexOutOfRangeException.
 */
using System;
using System.Windows;

namespace SSAdmin
{
	public class ViewPermissionRow
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string Create { get; set; }
		public string Read { get; set; }
		public string Update { get; set; }
		public string Delete { get; set; }

		/// <summary>
		/// All four default flags start true.
		/// </summary>
		public bool DefaultCreate { get; set; } = true;
		public bool DefaultRead { get; set; } = true;
		public bool DefaultUpdate { get; set; } = true;
		public bool DefaultDelete { get; set; } = true;

		public string this[int index]
		{
			get
			{
				switch (index)
				{
					case (0): return Create;
					case (1): return Read;
					case (2): return Update;
					case (3): return Delete;
					default: throw new IndexOutOfRangeException();

				}
			}
			set
			{
				switch (index)
				{
					case (0):
						Create = value;
						break;
					case (1):
						Read = value;
						break;
					case (2):
						Update = value;
						break;
					case (3):
						Delete = value;
						break;
					default:
						throw new IndexOutOfRangeException();
				}
			}
		}

		public bool IsDefault(int index)
		{
			switch (index)
			{
				case (0): return DefaultCreate;
				case (1): return DefaultRead;
				case (2): return DefaultUpdate;
				case (3): return DefaultDelete;
				default: throw new IndexOutOfRangeException();
			}
		}

		public void SetDefault(int index, bool def)
		{
			switch (index)
			{
				case (0):
					DefaultCreate = def;
					break;
				case (1):
					DefaultRead = def;
					break;
				case (2):
					DefaultUpdate = def;
					break;
				case (3):
					DefaultDelete = def;
					break;
				default:
					throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Shared display texts for grant, deny and the default setting. RevokeText reads the
		/// resource named _Default.
		/// </summary>
		public static readonly string GrantText = Properties.Resources.Grant;
		public static readonly string DenyText = Properties.Resources.Deny;
		public static readonly string RevokeText = Properties.Resources._Default;
	}
}
