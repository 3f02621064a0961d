using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// Flat areas in the XY plane (the usable areas of a slab), each a closed polygon that does
    /// not repeat its first point at the end.
    /// </summary>
    [Serializable]
    public class BasicL2D
    {
        /// <summary>
        /// What an interaction hit on the areas: the area and the vertex within it. Null is no hit.
        /// </summary>
        public class L2DHit
        {
            public int area;
            public int vertex;
        }

        public List<List<BasicPoint>> UsableAreas { get; set; }

        public BasicL2D() : this(new List<List<BasicPoint>>()) { }

        public BasicL2D(List<List<BasicPoint>> usableAreas) { UsableAreas = usableAreas; }

        /// <summary>
        /// A copy that shares no list or point with other.
        /// </summary>
        public BasicL2D(BasicL2D other)
            : this(other.UsableAreas.Select(a => a.Select(p => p.Clone()).ToList()).ToList()) { }

        /// <summary>
        /// One rectangular area from corner, size.x wide and size.y high.
        /// </summary>
        public BasicL2D(BasicPoint corner, BasicVector size)
            : this(new List<List<BasicPoint>> { new List<BasicPoint> { corner.Clone(), new BasicPoint(corner.x + size.x, corner.y), new BasicPoint(corner.x + size.x, corner.y + size.y), new BasicPoint(corner.x, corner.y + size.y) } }) { }

        internal static bool InPolygon(List<BasicPoint> polygon, BasicPoint p)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                BasicPoint a = polygon[i], b = polygon[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// True when p lies inside one of the areas.
        /// </summary>
        public bool PointInPolygon(BasicPoint p)
        {
            return UsableAreas.Any(polygon => InPolygon(polygon, p));
        }

        /// <summary>
        /// True when p lies in one of the areas or within tolerance of its outline.
        /// </summary>
        public bool PointIsInside(double tolerance, BasicPoint p)
        {
            foreach (List<BasicPoint> polygon in UsableAreas)
            {
                if (InPolygon(polygon, p)) return true;
                for (int i = 0; i < polygon.Count; i++)
                    if (new BasicLine(polygon[i], polygon[(i + 1) % polygon.Count]).DistanceTo(p) <= tolerance) return true;
            }
            return false;
        }

        /// <summary>
        /// A new box around all the areas.
        /// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                BoundingBox b = new BoundingBox();
                foreach (List<BasicPoint> polygon in UsableAreas)
                    foreach (BasicPoint p in polygon) b.ExpandToInclude(p);
                return b;
            }
        }

        /// <summary>
        /// The areas as text: "x,y" points joined by ';', areas joined by '|', invariant culture.
        /// </summary>
        public string Belongs =>
            string.Join("|", UsableAreas.Select(a => string.Join(";", a.Select(p => p.x.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString("R", System.Globalization.CultureInfo.InvariantCulture)))));

        /// <summary>
        /// Replaces the areas with those of a text written by Belongs.
        /// </summary>
        public void SetData(string text)
        {
            UsableAreas = (text ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(a => a.Split(';').Select(p => p.Split(','))
                    .Select(xy => new BasicPoint(double.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture))).ToList())
                .ToList();
        }

        /// <summary>
        /// A copy with every area grown outward by distance, each edge moved parallel to itself
        /// and the corners mitred.
        /// </summary>
        public BasicL2D ExpandedOutlines(double distance)
        {
            return new BasicL2D(UsableAreas.Select(polygon => ExpandedPolygon(polygon, distance)).ToList());
        }

        private static List<BasicPoint> ExpandedPolygon(List<BasicPoint> polygon, double distance)
        {
            // The outward side of an edge depends on the winding: counter-clockwise areas (positive
            // signed area) have it on the right of the edge direction.
            double twiceArea = 0;
            for (int i = 0; i < polygon.Count; i++)
                twiceArea += polygon[i].x * polygon[(i + 1) % polygon.Count].y - polygon[(i + 1) % polygon.Count].x * polygon[i].y;
            double side = twiceArea >= 0 ? 1 : -1;

            var result = new List<BasicPoint>();
            for (int i = 0; i < polygon.Count; i++)
            {
                BasicPoint prev = polygon[(i + polygon.Count - 1) % polygon.Count], p = polygon[i], next = polygon[(i + 1) % polygon.Count];
                double n1x = side * (p.y - prev.y), n1y = -side * (p.x - prev.x), l1 = Math.Sqrt(n1x * n1x + n1y * n1y);
                double n2x = side * (next.y - p.y), n2y = -side * (next.x - p.x), l2 = Math.Sqrt(n2x * n2x + n2y * n2y);
                if (l1 > 0) { n1x /= l1; n1y /= l1; } else { n1x = n2x / l2; n1y = n2y / l2; }
                if (l2 > 0) { n2x /= l2; n2y /= l2; } else { n2x = n1x; n2y = n1y; }
                // The mitre point lies distance / cos(half the turn) out along the bisector.
                double dot = 1 + n1x * n2x + n1y * n2y;
                double scale = dot > 1e-9 ? distance / dot : distance;
                result.Add(new BasicPoint(p.x + (n1x + n2x) * scale, p.y + (n1y + n2y) * scale, p.z));
            }
            return result;
        }

        /// <summary>
        /// The summed area of all the areas, in the square of their coordinates' unit.
        /// </summary>
        public double Area
        {
            get
            {
                double total = 0;
                foreach (List<BasicPoint> polygon in UsableAreas)
                {
                    double twiceArea = 0;
                    for (int i = 0; i < polygon.Count; i++)
                        twiceArea += polygon[i].x * polygon[(i + 1) % polygon.Count].y - polygon[(i + 1) % polygon.Count].x * polygon[i].y;
                    total += Math.Abs(twiceArea) / 2;
                }
                return total;
            }
        }
    
        /// <summary>
        /// The usable area fitted to a slab trace (in millimetres): the rectangle bounding its
        /// outer ring, drawn in by inset on each side. The pixel size and the slab area are not
        /// needed for the fit.
        /// </summary>
        public BasicL2D(List<List<BasicPoint>> trace, ValtaVel.MillimetersPerPixel pixelSize, double inset, double area)
            : this(Fit(new BoundingBox(trace[0]), inset)) { }

        private static List<List<BasicPoint>> Fit(BoundingBox b, double inset)
        {
            return new BasicL2D(new BasicPoint(b.MinX + inset, b.MinY + inset), new BasicVector(b.Width - 2 * inset, b.Height - 2 * inset, 0)).UsableAreas;
        }

        /// <summary>
        /// A copy of fitted moved so that its first corner lies at corner.
        /// </summary>
        public BasicL2D(BasicPoint corner, BasicL2D fitted)
            : this(fitted.UsableAreas.Select(a => a.Select(p => new BasicPoint(p.x - fitted.X1 + corner.x, p.y - fitted.VCorner[0].y + corner.y, p.z)).ToList()).ToList()) { }

        /// <summary>
        /// The corners of the (first) area; setting them replaces the areas with that one.
        /// </summary>
        public BasicPoint[] VCorner
        {
            get { return UsableAreas[0].ToArray(); }
            set { UsableAreas = new List<List<BasicPoint>> { value.ToList() }; }
        }

        /// <summary>
        /// X of the first corner.
        /// </summary>
        public double X1 => VCorner[0].x;

        /// <summary>
        /// The area of the box around all the areas, their coordinates taken as millimetres.
        /// </summary>
        public GarviZo.UnitArea<GarviZo.Unit.Meter> AreaOfBounds => new GarviZo.UnitArea<GarviZo.Unit.Meter>(BoundingBox.Width * BoundingBox.Height / 1e6);
    }
}
