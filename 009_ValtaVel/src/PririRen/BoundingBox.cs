using System;
using System.Collections.Generic;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// An axis-aligned box. A new box is empty (min above max) until the first point is added.
    /// </summary>
    [Serializable]
    public class BoundingBox
    {
        public BasicPoint min;
        public BasicPoint max;

        public BoundingBox()
        {
            min = new BasicPoint(double.MaxValue, double.MaxValue, double.MaxValue);
            max = new BasicPoint(double.MinValue, double.MinValue, double.MinValue);
        }

        /// <summary>
        /// The box spanned by two corners, given in any order.
        /// </summary>
        public BoundingBox(BasicPoint a, BasicPoint b) : this()
        {
            ExpandToInclude(a);
            ExpandToInclude(b);
        }

        public BoundingBox(double minx, double miny, double maxx, double maxy)
            : this(new BasicPoint(minx, miny), new BasicPoint(maxx, maxy)) { }

        public BoundingBox(IEnumerable<BasicPoint> points) : this()
        {
            foreach (BasicPoint p in points) ExpandToInclude(p);
        }

        public bool IsEmpty { get { return min.x > max.x || min.y > max.y || min.z > max.z; } }

        public double MinX { get { return min.x; } }
        public double MinY { get { return min.y; } }
        public double MaxX { get { return max.x; } }
        public double MaxY { get { return max.y; } }

        /// <summary>
        /// The whole pixels the box covers: the minimum rounded down, the maximum rounded up.
        /// </summary>
        public int MinXInteger { get { return (int)Math.Floor(min.x); } }
        public int MinYInteger { get { return (int)Math.Floor(min.y); } }
        public int MaxXInteger { get { return (int)Math.Ceiling(max.x); } }
        public int MaxYInteger { get { return (int)Math.Ceiling(max.y); } }

        /// <summary>
        /// One axis of a box: where it starts and how long it is.
        /// </summary>
        public struct AxisSpan
        {
            public double LowerBounds;
            public double Size;
        }

        public AxisSpan X { get { return new AxisSpan { LowerBounds = min.x, Size = Width }; } }
        public AxisSpan Y { get { return new AxisSpan { LowerBounds = min.y, Size = Height }; } }

        public double Width { get { return IsEmpty ? 0 : max.x - min.x; } }
        public double Height { get { return IsEmpty ? 0 : max.y - min.y; } }

        public BasicPoint Centroid { get { return new BasicPoint((min.x + max.x) / 2, (min.y + max.y) / 2, (min.z + max.z) / 2); } }

        /// <summary>
        /// Whether the point lies within the box in x and y (on its edge counts).
        /// </summary>
        public bool ContainsPoint(BasicPoint p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y; }

        public void ExpandToInclude(BasicPoint p)
        {
            min = new BasicPoint(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new BasicPoint(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }

        public void ExpandToInclude(BoundingBox b)
        {
            if (b == null || b.IsEmpty) return;
            ExpandToInclude(b.min);
            ExpandToInclude(b.max);
        }

        /// <summary>
        /// True when the two boxes overlap or lie no further apart than the tolerance.
        /// </summary>
        public bool Touches(BoundingBox other, double tolerance)
        {
            return min.x - tolerance <= other.max.x && other.min.x - tolerance <= max.x
                && min.y - tolerance <= other.max.y && other.min.y - tolerance <= max.y;
        }

        public void GetMinMax(out BasicPoint min, out BasicPoint max)
        {
            min = this.min.Clone();
            max = this.max.Clone();
        }
    }
}
