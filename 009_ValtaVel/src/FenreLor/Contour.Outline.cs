using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using PririRen;

namespace FenreLor
{
	/// <summary>
	/// The cutting attributes a contour carries into a cut file.
	/// </summary>
	public class ContourAttributes
	{
		public string material = "DEFAULT";
		public double kerf;
		public Guid? uid;
	}

	/// <summary>
	/// The outline of a contour as a list of vertices, with its holes, its sub-contours (written
	/// with it) and its cut attributes. A contour is displayed in the views, so a tool that takes
	/// anything displayable takes it.
	/// </summary>
	public partial class Contour : IDisplayable
	{
		private List<ContourPoint> outline;

		/// <summary>
		/// The outline vertices; until set, the tessellated polygon of the geometry.
		/// </summary>
		public List<ContourPoint> points
		{
			get
			{
				if (outline == null)
					outline = Polygon().Select(p => new ContourPoint(p.x, p.y)).ToList();
				return outline;
			}
			set { outline = value; }
		}

		public List<Contour> holes { get; set; }

		public List<Contour> subs { get; set; } = new List<Contour>();

		public ContourAttributes attributes { get; set; } = new ContourAttributes();

		public Color fillColour { get; set; }

		/// <summary>
		/// A plain contour with a copy of the outline, the holes and the cut attributes.
		/// </summary>
		public Contour ToContour()
		{
			Contour result = new Contour();
			result.points = points.Select(p => new ContourPoint(p.x, p.y)).ToList();
			result.holes = holes?.Select(h => h.ToContour()).ToList();
			result.attributes = new ContourAttributes { material = attributes.material, kerf = attributes.kerf, uid = attributes.uid };
			result.fillColour = fillColour;
			return result;
		}

		/// <summary>
		/// Bounds of the outline vertices as they stand now.
		/// </summary>
		public BoundingBox GetBoundingBox()
		{
			return new BoundingBox(points);
		}
	}
}
