using GarviZo;

namespace FenreLor
{
	/// <summary>
	/// A vertex of a contour outline; its coordinates are changed in place when the outline moves.
	/// Callers that name it FenreLor's Point alias it (a type named Point here would clash with
	/// System.Drawing.Point wherever both namespaces are used).
	/// </summary>
	public class ContourPoint : BasicPoint
	{
		public ContourPoint() { }

		public ContourPoint(double x, double y) : base(x, y) { }

		/// <summary>
		/// The point as a vector in the drawing plane (Z dropped).
		/// </summary>
		public BasicVector ToVector2D() { return new BasicVector(x, y, 0); }
	}
}
