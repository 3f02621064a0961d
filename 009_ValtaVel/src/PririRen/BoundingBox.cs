using System;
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

        public BoundingBox(BoundingBox other) : this()
        {
            ExpandToInclude(other);
        }

        public bool IsEmpty { get { return min.x > max.x || min.y > max.y || min.z > max.z; } }

        public double MinX { get { return min.x; } }
        public double MinY { get { return min.y; } }
        public double MinZ { get { return min.z; } }
        public double MaxX { get { return max.x; } }
        public double MaxY { get { return max.y; } }
        public double MaxZ { get { return max.z; } }

        public double Width { get { return IsEmpty ? 0 : max.x - min.x; } }
        public double Height { get { return IsEmpty ? 0 : max.y - min.y; } }
        public double Depth { get { return IsEmpty ? 0 : max.z - min.z; } }

        public BasicPoint Centroid { get { return new BasicPoint((min.x + max.x) / 2, (min.y + max.y) / 2, (min.z + max.z) / 2); } }
        public BasicPoint Center { get { return Centroid; } }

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
        /// Grows the box by margin on every side.
        /// </summary>
        public void Inflate(double margin)
        {
            if (IsEmpty) return;
            min = new BasicPoint(min.x - margin, min.y - margin, min.z - margin);
            max = new BasicPoint(max.x + margin, max.y + margin, max.z + margin);
        }

        public void GetMinMax(out BasicPoint min, out BasicPoint max)
        {
            min = this.min.Clone();
            max = this.max.Clone();
        }

        public bool Contains(BasicPoint p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        /// <summary>
        /// True when the boxes share at least one point (touching counts).
        /// </summary>
        public bool Intersects(BoundingBox b)
        {
            if (IsEmpty || b.IsEmpty) return false;
            return min.x <= b.max.x && b.min.x <= max.x && min.y <= b.max.y && b.min.y <= max.y && min.z <= b.max.z && b.min.z <= max.z;
        }

        public BoundingBox Clone() { return new BoundingBox(this); }

        public override string ToString() { return IsEmpty ? "[empty]" : $"[{min} - {max}]"; }
    }
}
