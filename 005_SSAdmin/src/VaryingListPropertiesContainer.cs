using System;
using System.Collections.Generic;

namespace SSAdmin
{
	/// <summary>
	/// The stored properties of a varying list definition (SlabtributeDef.ListProperties): one item
	/// per ';'-separated entry.
	/// </summary>
	public class VaryingListPropertiesContainer
	{
		private readonly List<string> items;

		private VaryingListPropertiesContainer(List<string> items)
		{
			this.items = items;
		}

		public int ItemsCount
		{
			get
			{
				return this.items.Count;
			}
		}

		public static VaryingListPropertiesContainer FromString(string properties)
		{
			return new VaryingListPropertiesContainer(new List<string>(properties.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
		}
	}
}
