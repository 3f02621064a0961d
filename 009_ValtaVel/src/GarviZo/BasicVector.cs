using System;
using System.Xml.Serialization;

namespace GarviZo
{
    /// <summary>
    /// A direction and length in space.
    /// </summary>
    [Serializable]
    public class BasicVector
    {
        public double x;
        public double y;
        public double z;

        public BasicVector() { }

        public BasicVector(double x, double y) : this(x, y, 0) { }

        public BasicVector(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public BasicVector(BasicVector v) : this(v.x, v.y, v.z) { }

        /// <summary>
        /// The vector from the origin to p.
        /// </summary>
        public BasicVector(BasicPoint p) : this(p.x, p.y, p.z) { }

        /// <summary>
        /// The vector from one point to another.
        /// </summary>
        public BasicVector(BasicPoint from, BasicPoint to) : this(to.x - from.x, to.y - from.y, to.z - from.z) { }

        public BasicVector(System.Drawing.PointF from, System.Drawing.PointF to) : this(to.X - from.X, to.Y - from.Y, 0) { }

        [XmlIgnore]
        public double X { get { return x; } set { x = value; } }
        [XmlIgnore]
        public double Y { get { return y; } set { y = value; } }
        [XmlIgnore]
        public double Z { get { return z; } set { z = value; } }

        public static BasicVector Zero { get { return new BasicVector(0, 0, 0); } }
        public static BasicVector UnitX { get { return new BasicVector(1, 0, 0); } }
        public static BasicVector UnitY { get { return new BasicVector(0, 1, 0); } }
        public static BasicVector UnitZ { get { return new BasicVector(0, 0, 1); } }

        /// <summary>
        /// The normal of the drawing plane (the Z axis).
        /// </summary>
        public static BasicVector Normal { get { return UnitZ; } }

        public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }

        public double Magnitude { get { return Length; } }

        public double magnitude { get { return Length; } }

        public double LengthSquared { get { return x * x + y * y + z * z; } }

        public BasicVector Clone() { return new BasicVector(x, y, z); }

        /// <summary>
        /// A vector of length 1 in the same direction; the zero vector stays zero.
        /// </summary>
        public BasicVector Normalized()
        {
            double l = Length;
            return l == 0 ? new BasicVector(0, 0, 0) : new BasicVector(x / l, y / l, z / l);
        }

        public BasicVector GetUnit() { return Normalized(); }

        public BasicVector UnitVector { get { return Normalized(); } }

        /// <summary>
        /// The vector turned counterclockwise about the Z axis by angle (radians).
        /// </summary>
        public BasicVector RotateZ(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new BasicVector(x * c - y * s, x * s + y * c, z);
        }

        public double Dot(BasicVector v) { return x * v.x + y * v.y + z * v.z; }

        public static BasicVector operator +(BasicVector a, BasicVector b) { return new BasicVector(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static BasicVector operator -(BasicVector a, BasicVector b) { return new BasicVector(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static BasicVector operator -(BasicVector a) { return new BasicVector(-a.x, -a.y, -a.z); }
        public static BasicVector operator *(BasicVector a, double s) { return new BasicVector(a.x * s, a.y * s, a.z * s); }
        public static BasicVector operator *(double s, BasicVector a) { return a * s; }
        public static BasicVector operator /(BasicVector a, double s) { return new BasicVector(a.x / s, a.y / s, a.z / s); }

        /// <summary>
        /// Cross product.
        /// </summary>
        public static BasicVector operator *(BasicVector a, BasicVector b)
        {
            return new BasicVector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        /// <summary>
        /// The vector turned and scaled by m (a vector does not move with the translation).
        /// </summary>
        public static BasicVector operator *(BasicVector v, BasicMatrix m) { return m.Transform(v); }
        public static BasicVector operator *(BasicMatrix m, BasicVector v) { return m.Transform(v); }

        public override string ToString() { return $"<{x}, {y}, {z}>"; }
    }
}
