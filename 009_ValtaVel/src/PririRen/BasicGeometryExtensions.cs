using System.Collections.Generic;
using System.Linq;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// Members callers use on any IBasicGeometry, built from what the interface declares.
    /// </summary>
    public static class BasicGeometryExtensions
    {
        /// <summary>
        /// How close two points must be to count as the same.
        /// </summary>
        public const double Tolerance = 1e-6;

        public static BasicPoint PointAtStart(this IBasicGeometry g) { return g.StartPoint; }

        public static BasicPoint PointAtEnd(this IBasicGeometry g) { return g.EndPoint; }

        public static BasicVector VectorAtStart(this IBasicGeometry g) { return g.StartVector; }

        public static BasicVector VectorAtEnd(this IBasicGeometry g) { return g.EndVector; }

        /// <summary>
        /// The mean of the points.
        /// </summary>
        public static BasicPoint GetCentroid(this List<BasicPoint> points)
        {
            return new BasicPoint(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z));
        }

        /// <summary>
        /// The first point with the greatest key.
        /// </summary>
        public static BasicPoint MaxI(this List<BasicPoint> points, System.Func<BasicPoint, double> key)
        {
            BasicPoint best = points[0];
            foreach (BasicPoint p in points)
            {
                if (key(p) > key(best))
                    best = p;
            }
            return best;
        }

        /// <summary>
        /// The corner farthest along both axes: the point with the greatest X + Y.
        /// </summary>
        public static BasicPoint MaxI(this List<BasicPoint> points)
        {
            return points.MaxI(p => p.X + p.Y);
        }

        /// <summary>
        /// count points (at least 2) spread evenly along the geometry, its start and end included.
        /// </summary>
        public static List<BasicPoint> TessellatePoints(this IBasicGeometry g, int count)
        {
            count = System.Math.Max(2, count);
            return Enumerable.Range(0, count).Select(i => g.ParametricPoint(new GarviZo.Unit.TParameter((double)i / (count - 1)))).ToList();
        }

        /// <summary>
        /// True for the round geometries (arcs and circles), whose tessellation steps by angle.
        /// </summary>
        public static bool TesselationIsCircular(this IBasicGeometry g) { return g is IBasicArc || g is BasicCircle; }

        /// <summary>
        /// The same ends and the same middle, whatever type holds the shape.
        /// </summary>
        public static bool IsGeometricallyEqual(this IBasicGeometry g, IBasicGeometry other)
        {
            return other != null
                && g.StartPoint.SameAs(other.StartPoint, Tolerance) && g.EndPoint.SameAs(other.EndPoint, Tolerance)
                && g.ParametricPoint(new GarviZo.Unit.TParameter(0.5)).SameAs(other.ParametricPoint(new GarviZo.Unit.TParameter(0.5)), Tolerance);
        }

        /// <summary>
        /// True when p lies on the geometry between its ends (an end point does not count), so a
        /// geometry can be broken there.
        /// </summary>
        public static bool PointIsOnGeometry(this IBasicGeometry g, BasicPoint p)
        {
            BasicPoint onGeometry = p.Clone();
            g.GetParameter(ref onGeometry, true);
            return onGeometry.SameAs(p, Tolerance) && !p.SameAs(g.StartPoint, Tolerance) && !p.SameAs(g.EndPoint, Tolerance);
        }

        /// <summary>
        /// The pieces before and after p.
        /// </summary>
        public static IBasicGeometry[] BreakAt(this IBasicGeometry g, BasicPoint p)
        {
            return g.Break(new List<BasicPoint> { p }).ToArray();
        }

        /// <summary>
        /// How far the pick ray passes from the geometry (drawn to tolerance); infinity for an
        /// invalid pick.
        /// </summary>
        public static double Distance(this IBasicGeometry g, BasicPickVector pick)
        {
            if (!pick.isValid || pick.line == null) return double.PositiveInfinity;
            double best = double.PositiveInfinity;
            BasicTesselation t = new BasicTesselation();
            g.Tessellate(t);
            List<BasicPoint> run = t.Points;
            if (run.Count == 1) best = pick.line.DistanceTo(run[0]);
            for (int i = 1; i < run.Count; i++)
                best = System.Math.Min(best, pick.line.DistanceTo(new BasicLine(run[i - 1], run[i])));
            return best;
        }

        extension(IBasicGeometry g)
        {
            /// <summary>
            /// A new box around the geometry.
            /// </summary>
            public BoundingBox Bounds
            {
                get
                {
                    BoundingBox b = new BoundingBox();
                    g.AddToBounds(b);
                    return b;
                }
            }

            /// <summary>
            /// A plain geometry is drawn in its parent's frame, so this is the identity.
            /// </summary>
            public BasicMatrix TransformationToParent { get { return BasicMatrix.Identity; } }
        }
    }
}
