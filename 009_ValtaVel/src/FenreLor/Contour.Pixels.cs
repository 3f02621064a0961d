using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using GarviZo;
using Imaging;
using PririRen;
using ValtaVel;

namespace FenreLor
{
	/// <summary>
	/// A contour whose outline is traced from the pixels of an image: its outline points are
	/// pixel positions.
	/// </summary>
	public partial class Contour
	{
		/// <summary>
		/// Where a traced pixel puts its outline point: at its top-left corner or at its centre.
		/// </summary>
		public enum AlignToPixelCenters
		{
			None,
			Centers
		}

		/// <summary>
		/// An outline through the given pixels.
		/// </summary>
		public Contour(List<Pixel<int>> pixels)
		{
			points = pixels.Select(p => new ContourPoint(p.X, p.Y)).ToList();
		}

		/// <summary>
		/// An outline of the one pixel.
		/// </summary>
		public Contour(Pixel<int> pixel) : this(new List<Pixel<int>> { pixel }) { }

		public int Count => points.Count;

		public void AddRange(List<Pixel<int>> pixels)
		{
			points.AddRange(pixels.Select(p => new ContourPoint(p.X, p.Y)));
			ResetBoundingBox();
		}

		/// <summary>
		/// Drops the outline points that lie on the straight line between their neighbours (and
		/// repeated points), so each straight run keeps only its ends.
		/// </summary>
		public void Compress()
		{
			List<ContourPoint> kept = new List<ContourPoint>(points);
			bool removed = true;
			while (removed && kept.Count > 2)
			{
				removed = false;
				for (int i = 0; i < kept.Count && kept.Count > 2; i++)
				{
					ContourPoint prev = kept[(i + kept.Count - 1) % kept.Count], p = kept[i], next = kept[(i + 1) % kept.Count];
					double cross = (p.x - prev.x) * (next.y - p.y) - (p.y - prev.y) * (next.x - p.x);
					double dot = (p.x - prev.x) * (next.x - p.x) + (p.y - prev.y) * (next.y - p.y);
					if (Math.Abs(cross) < 1e-9 && dot >= 0)
					{
						kept.RemoveAt(i--);
						removed = true;
					}
				}
			}
			points = kept;
			ResetBoundingBox();
		}

		/// <summary>
		/// The outline, then each hole, as rings of whole-numbered pixel points.
		/// </summary>
		public List<List<Point>> ConvertTo()
		{
			List<List<Point>> rings = new List<List<Point>> { points.Select(p => p.ToPoint()).ToList() };
			if (holes != null)
				rings.AddRange(holes.Select(h => h.points.Select(p => p.ToPoint()).ToList()));
			return rings;
		}

		/// <summary>
		/// True when the pixel position lies inside the outline.
		/// </summary>
		public bool PointInContourHit(Pixel<double> pixel)
		{
			return PointInContourHit(points, pixel);
		}

		/// <summary>
		/// True when the pixel position lies inside the outline (even-odd rule).
		/// </summary>
		public static bool PointInContourHit(List<ContourPoint> outline, Pixel<double> pixel)
		{
			return BasicL2D.InPolygon(outline.Cast<BasicPoint>().ToList(), new BasicPoint(pixel.X, pixel.Y));
		}

		/// <summary>
		/// True when the outline reaches into the area of width by height at (x, y): with partial,
		/// when one of its points lies in the area, otherwise when all of them do. With
		/// includeHoles the points of the holes count as well.
		/// </summary>
		public bool DoesOverlapPartialHitArea(double x, double y, double width, double height, bool partial, bool includeHoles)
		{
			IEnumerable<ContourPoint> tested = points;
			if (includeHoles && holes != null)
				tested = tested.Concat(holes.SelectMany(h => h.points));
			Func<ContourPoint, bool> inArea = p => p.x >= x && p.y >= y && p.x <= x + width && p.y <= y + height;
			return partial ? tested.Any(inArea) : tested.All(inArea);
		}

		/// <summary>
		/// The outlines of the areas of the bitmap that differ from the background by more than
		/// tolerance (see EditableBitmap.CreateEdgeTrace), one contour each, moved by (x, y).
		/// The background defaults to the bitmap's own.
		/// </summary>
		public static List<Contour> BuildFromBitmap(double x, double y, EditableBitmap bitmap, AlignToPixelCenters align = AlignToPixelCenters.None, Color? background = null, int tolerance = 4)
		{
			double shift = align == AlignToPixelCenters.Centers ? 0.5 : 0;
			return bitmap.CreateEdgeTrace(background ?? bitmap.DefaultBackgroundColor, tolerance)
				.Select(ring => new Contour { points = ring.Select(p => new ContourPoint(p.X + x + shift, p.Y + y + shift)).ToList() })
				.ToList();
		}

		/// <summary>
		/// Conversions of traced outlines between pixels and millimetres.
		/// </summary>
		public static class ConvertMilHor
		{
			/// <summary>
			/// The rings in millimetres, counted from origin (in pixels).
			/// </summary>
			public static List<List<BasicPoint>> ConvertToMillimeters(List<List<Point>> rings, MillimetersPerPixel pixelSize, PointF origin)
			{
				return rings.Select(r => r.Select(p => new BasicPoint((p.X - origin.X) * pixelSize.WidthMillimeters, (p.Y - origin.Y) * pixelSize.HeightMillimeters)).ToList()).ToList();
			}

			public static List<BasicPoint> ConvertToMillimeters(List<Point> ring, MillimetersPerPixel pixelSize)
			{
				return ConvertToMillimeters(new List<List<Point>> { ring }, pixelSize, PointF.Empty)[0];
			}

			/// <summary>
			/// The ring (in millimetres) in whole pixels, as a list holding the one ring.
			/// </summary>
			public static List<List<Point>> ConvertToPixels(List<BasicPoint> ring, MillimetersPerPixel pixelSize)
			{
				return new List<List<Point>> { ring.Select(p => new Point((int)Math.Round(p.X / pixelSize.WidthMillimeters), (int)Math.Round(p.Y / pixelSize.HeightMillimeters))).ToList() };
			}
		}
	}

	/// <summary>
	/// Point-list helpers of the slab traces.
	/// </summary>
	public static class ContourPointListExtensions
	{
		/// <summary>
		/// The points as outline vertices.
		/// </summary>
		public static List<ContourPoint> BuildPointList(this List<BasicPoint> points)
		{
			return points.Select(p => new ContourPoint(p.x, p.y)).ToList();
		}

		/// <summary>
		/// True when the ring overlaps the outline (first ring) of other: an edge of one crosses an
		/// edge of the other, or one lies inside the other.
		/// </summary>
		public static bool DoesOverlapImproved(this List<Point> ring, List<List<Point>> other)
		{
			List<BasicPoint> a = ring.Select(p => new BasicPoint(p)).ToList(), b = other[0].Select(p => new BasicPoint(p)).ToList();
			if (a.Count == 0 || b.Count == 0)
				return false;
			for (int i = 0; i < a.Count; i++)
				for (int j = 0; j < b.Count; j++)
					if (Crosses(a[i], a[(i + 1) % a.Count], b[j], b[(j + 1) % b.Count]))
						return true;
			return BasicL2D.InPolygon(b, a[0]) || BasicL2D.InPolygon(a, b[0]);
		}

		private static bool Crosses(BasicPoint p1, BasicPoint p2, BasicPoint q1, BasicPoint q2)
		{
			double Side(BasicPoint o, BasicPoint s, BasicPoint t) => Math.Sign((s.x - o.x) * (t.y - o.y) - (s.y - o.y) * (t.x - o.x));
			return Side(p1, p2, q1) * Side(p1, p2, q2) < 0 && Side(q1, q2, p1) * Side(q1, q2, p2) < 0;
		}

		/// <summary>
		/// The outline reduced to targetCount points: the point whose removal changes the enclosed
		/// area least is dropped, one at a time.
		/// </summary>
		public static List<BasicPoint> ReduceVerticesZhang(this List<BasicPoint> points, int targetCount)
		{
			List<BasicPoint> kept = new List<BasicPoint>(points);
			while (kept.Count > Math.Max(3, targetCount))
			{
				int best = 0;
				double bestArea = double.MaxValue;
				for (int i = 0; i < kept.Count; i++)
				{
					BasicPoint prev = kept[(i + kept.Count - 1) % kept.Count], p = kept[i], next = kept[(i + 1) % kept.Count];
					double area = Math.Abs((p.x - prev.x) * (next.y - prev.y) - (next.x - prev.x) * (p.y - prev.y));
					if (area < bestArea)
					{
						bestArea = area;
						best = i;
					}
				}
				kept.RemoveAt(best);
			}
			return kept;
		}
	}
}
