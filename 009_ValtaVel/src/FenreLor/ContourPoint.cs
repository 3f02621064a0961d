using System;
using System.Collections.Generic;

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

	/// <summary>
	/// Where a point lies against a contour path.
	/// </summary>
	public static class BasicGeometry
	{
		/// <summary>
		/// Index of the path edge (from point i to point i + 1) that lies nearest to the point.
		/// </summary>
		public static int PointInPath(BasicVector point, List<ContourPoint> path)
		{
			int nearest = 0;
			double best = double.MaxValue;
			for (int i = 0; i + 1 < path.Count; i++)
			{
				BasicVector a = path[i].ToVector2D(), edge = path[i + 1].ToVector2D() - a;
				double t = edge.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, (point - a).Dot(edge) / edge.LengthSquared));
				double d = (point - (a + edge * t)).Length;
				if (d < best)
				{
					best = d;
					nearest = i;
				}
			}
			return nearest;
		}
	}
}
