using System;
using System.Xml.Serialization;
using GarviZo;

namespace FenreLor
{
	public struct GridPointDepth : IComparable<GridPoint>
	{
		public override int GetHashCode()
		{
			return 0;
		}

		public BasicPoint location;

		public BasicPoint correctedLocation;

		/// <summary>
		/// delta is excluded from XML, so only location and correctedLocation are written and read
		/// back.
		/// </summary>
		[XmlIgnore]
		public BasicPoint delta;

		public GridPointDepth(BasicPoint p) : this()
		{
		}

		public int CompareTo(GridPoint other)
		{
			return 0;
		}

		public void CalculateDelta()
		{
		}

		public override string ToString()
		{
			return null;
		}
	}
}
