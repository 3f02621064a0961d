using GarviZo;

namespace FENDETO
{
	/// <summary>
	/// Holds a box as a center point plus major, minor and extent vectors; each getter returns its
	/// stored field without recomputing anything.
	/// </summary>
	public class MinimumAreaBox
	{
		private unsafe BasicPoint center;
		private unsafe BasicVector majorAxis;
		private unsafe BasicVector minorAxis;
		private unsafe BasicVector extent;

		/// <summary>
		/// Center of the minimum area box.
		/// <returns> A <c>BasicPoint</c><para>
		/// </para></returns>
		/// </summary>
		public BasicPoint GetCenter()
		{
			return center;
		}

		/// <summary>
		/// Normalized major axis of the minimum area box.
		/// <returns> A <c>BasicVector</c><para>
		/// </para></returns>
		/// </summary>
		public BasicVector GetMajorAxis()
		{
			return majorAxis;
		}

		/// <summary>
		/// Normalized minor axis of the minimum area box.
		/// <returns> A <c>BasicVector</c><para>
		/// </para></returns>
		/// </summary>
		public BasicVector GetMinorAxis()
		{
			return minorAxis;
		}

		/// <summary>
		/// Extent values of the minimum area box.
		/// <returns> A <c>BasicVector</c><para>
		/// </para></returns>
		/// </summary>
		public BasicVector GetExtent()
		{
			return extent;
		}
	}
}
