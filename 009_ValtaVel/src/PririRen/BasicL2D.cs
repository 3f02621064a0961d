using System;
using System.Collections.Generic;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A flat area in the XY plane as closed polygons: the first is the outline, any further
    /// ones are holes. A polygon does not repeat its first point at the end.
    /// </summary>
    [Serializable]
    public class BasicL2D
    {
        /// <summary>
        /// What an interaction hit on the area: the polygon and the vertex within it. Null is no hit.
        /// </summary>
        public class L2DHit
        {
            public int polygon;
            public int vertex;
        }

        public List<List<BasicPoint>> Polygons { get; set; }

        public BasicL2D() : this(new List<List<BasicPoint>>()) { }

        public BasicL2D(List<List<BasicPoint>> polygons) { Polygons = polygons; }

        /// <summary>
        /// The outline's area less the holes'.
        /// </summary>
        public double Area
        {
            get
            {
                double area = 0;
                for (int i = 0; i < Polygons.Count; i++)
                {
                    double a = Math.Abs(SignedArea(Polygons[i]));
                    area += i == 0 ? a : -a;
                }
                return area;
            }
        }

        private static double SignedArea(List<BasicPoint> polygon)
        {
            double a = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                BasicPoint p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                a += p.x * q.y - q.x * p.y;
            }
            return a / 2;
        }

        private static bool InPolygon(List<BasicPoint> polygon, BasicPoint p)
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
        /// Inside the outline and in no hole.
        /// </summary>
        public bool Contains(BasicPoint p)
        {
            if (Polygons.Count == 0 || !InPolygon(Polygons[0], p)) return false;
            for (int i = 1; i < Polygons.Count; i++)
                if (InPolygon(Polygons[i], p)) return false;
            return true;
        }

        public BoundingBox Bounds
        {
            get
            {
                BoundingBox b = new BoundingBox();
                if (Polygons.Count > 0) foreach (BasicPoint p in Polygons[0]) b.ExpandToInclude(p);
                return b;
            }
        }
    }
}
