using System;
using System.Xml.Serialization;
using GarviZo;

namespace FenreLor
{
	public struct GridPointDepth : IComparable<GridPoint>
	{
		public override int GetHashCode()
		{
			return AsGridPoint().GetHashCode();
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
			location = p;
			correctedLocation = p;
		}

		/// <summary>
		/// The depth point keeps the rules of the grid point it stands beside: ordered row by row,
		/// its delta running from its location to its corrected location.
		/// </summary>
		private GridPoint AsGridPoint()
		{
			return new GridPoint(location) { correctedLocation = correctedLocation };
		}

		public int CompareTo(GridPoint other)
		{
			return AsGridPoint().CompareTo(other);
		}

		public void CalculateDelta()
		{
			GridPoint point = AsGridPoint();
			point.CalculateDelta();
			delta = point.delta;
		}

		public override string ToString()
		{
			return location + " -> " + correctedLocation;
		}
	}
}
