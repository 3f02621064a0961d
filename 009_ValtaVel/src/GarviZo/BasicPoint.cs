using System;
using System.Xml.Serialization;
using System.IO;

namespace GarviZo
{
    /// <summary>
    /// A point in space. A class, so callers can hold null and test with "as".
    /// </summary>
    [Serializable]
    public class BasicPoint
    {
        public double x;
        public double y;
        public double z;

        public BasicPoint() { }

        public BasicPoint(double x, double y) : this(x, y, 0) { }

        /// <summary>
        /// A point from the x and y text of a saved file (invariant culture).
        /// </summary>
        public BasicPoint(string x, string y) : this(double.Parse(x, System.Globalization.CultureInfo.InvariantCulture), double.Parse(y, System.Globalization.CultureInfo.InvariantCulture)) { }

        public BasicPoint(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public BasicPoint(BasicPoint p) : this(p.x, p.y, p.z) { }

        public BasicPoint(System.Drawing.Point p) : this(p.X, p.Y) { }

        /// <summary>
        /// The point the vector reaches from the origin.
        /// </summary>
        public BasicPoint(BasicVector v) : this(v.x, v.y, v.z) { }

        [XmlIgnore]
        public double X { get { return x; } set { x = value; } }
        [XmlIgnore]
        public double Y { get { return y; } set { y = value; } }
        [XmlIgnore]
        public double Z { get { return z; } set { z = value; } }

        /// <summary>
        /// The vector from the origin to this point.
        /// </summary>
        public BasicVector Vector { get { return new BasicVector(x, y, z); } }

        /// <summary>
        /// The point itself, as BasicPointSerialized.P gives its point.
        /// </summary>
        public BasicPoint P { get { return this; } }

        /// <summary>
        /// The offset from the plane vector's end to the point.
        /// </summary>
        public static BasicVector operator -(BasicPoint p, System.Windows.Vector v) { return new BasicVector(p.x - v.X, p.y - v.Y, p.z); }

        /// <summary>
        /// Each call gives a new point, so a caller that moves it changes no other.
        /// </summary>
        public static BasicPoint ORIGIN { get { return new BasicPoint(0, 0, 0); } }
        public static BasicPoint Origin { get { return ORIGIN; } }
        public static BasicPoint Zero { get { return ORIGIN; } }

        /// <summary>
        /// A point that stands for "no point": its coordinates are NaN.
        /// </summary>
        public static BasicPoint INVALID { get { return new BasicPoint(double.NaN, double.NaN, double.NaN); } }
        public static BasicPoint InvalidPoint { get { return INVALID; } }

        public bool IsValid { get { return !(double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(z)); } }

        public static BasicPoint CreateFrom(BinaryReader reader)
        {
            return new BasicPoint(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
        }

        public void BinarySerializeOut(BinaryWriter writer)
        {
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
        }

        public BasicPoint Clone() { return new BasicPoint(x, y, z); }

        /// <summary>
        /// The nearest whole-number point in the plane.
        /// </summary>
        public System.Drawing.Point ToPoint() { return new System.Drawing.Point((int)Math.Round(x), (int)Math.Round(y)); }

        public double DistanceFrom(BasicPoint p)
        {
            double dx = x - p.x, dy = y - p.y, dz = z - p.z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public double DistanceTo(BasicPoint p) { return DistanceFrom(p); }

        public double GetDistanceTo(BasicPoint p) { return DistanceFrom(p); }

        public static double GetDistanceBetween(BasicPoint a, BasicPoint b) { return a.DistanceFrom(b); }

        /// <summary>
        /// True when p lies within tolerance of this point.
        /// </summary>
        public bool SameAs(BasicPoint p, double tolerance)
        {
            return p != null && DistanceFrom(p) <= tolerance;
        }

        public bool SameAs(BasicPoint p) { return SameAs(p, 1e-6); }

        public bool IsEqualTo(BasicPoint p, double tolerance) { return SameAs(p, tolerance); }

        public bool IsEqual(BasicPoint p) { return SameAs(p); }

        /// <summary>
        /// The coordinates cut to whole numbers (pixel indexes).
        /// </summary>
        public int IntX { get { return (int)x; } }
        public int IntY { get { return (int)y; } }

        /// <summary>
        /// The point with x and y swapped.
        /// </summary>
        public BasicPoint Yx { get { return new BasicPoint(y, x, z); } }

        public System.Drawing.PointF ToPointF() { return new System.Drawing.PointF((float)x, (float)y); }

        public static BasicPoint operator +(BasicPoint p, BasicVector v) { return new BasicPoint(p.x + v.x, p.y + v.y, p.z + v.z); }
        public static BasicPoint operator -(BasicPoint p, BasicVector v) { return new BasicPoint(p.x - v.x, p.y - v.y, p.z - v.z); }
        public static BasicVector operator -(BasicPoint a, BasicPoint b) { return new BasicVector(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>
        /// Coordinate sums and scaling, as in (a + b) / 2 for the midpoint.
        /// </summary>
        public static BasicPoint operator +(BasicPoint a, BasicPoint b) { return new BasicPoint(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static BasicPoint operator /(BasicPoint p, double d) { return new BasicPoint(p.x / d, p.y / d, p.z / d); }

        /// <summary>
        /// The point transformed by m.
        /// </summary>
        public static BasicPoint operator *(BasicPoint p, BasicMatrix m) { return m.Transform(p); }
        public static BasicPoint operator *(BasicMatrix m, BasicPoint p) { return m.Transform(p); }

        public static bool operator ==(BasicPoint a, BasicPoint b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(BasicPoint a, BasicPoint b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is BasicPoint p && this == p; }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 7919); }

        public override string ToString() { return $"({x}, {y}, {z})"; }
    }
}
