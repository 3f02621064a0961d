using System;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A plane through Origin with unit Normal.
    /// </summary>
    [Serializable]
    public class BasicPlane : FenreLor.NWDGeometricObject
    {
        public BasicPoint Origin { get; set; }

        public BasicVector Normal { get; set; }

        /// <summary>
        /// The XY plane.
        /// </summary>
        public BasicPlane() : this(new BasicPoint(), BasicVector.UnitZ) { }

        public BasicPlane(BasicPoint origin, BasicVector normal)
        {
            Origin = origin;
            Normal = normal.Normalized();
        }

        /// <summary>
        /// The plane through three points; the normal follows the right hand from a to b to c.
        /// </summary>
        public BasicPlane(BasicPoint a, BasicPoint b, BasicPoint c) : this(a, (b - a) * (c - a)) { }

        /// <summary>
        /// The plane through the point whose normal points along the heading in the XY plane.
        /// </summary>
        public BasicPlane(BasicPoint origin, Angle heading) : this(origin, new BasicVector(Math.Cos(heading.Radians), Math.Sin(heading.Radians), 0)) { }

        /// <summary>
        /// The plane through the origin with the normal (nx, ny) in the XY plane.
        /// </summary>
        public BasicPlane(double nx, double ny) : this(new BasicPoint(), new BasicVector(nx, ny, 0)) { }

        /// <summary>
        /// The plane through the point spanned by two axes.
        /// </summary>
        public BasicPlane(BasicPoint origin, BasicVector axisX, BasicVector axisY) : this(origin, axisX * axisY) { }

        public BasicPoint ClosestPointTo(BasicPoint p) { return Project(p); }

        /// <summary>
        /// Signed distance, positive on the side the normal points to.
        /// </summary>
        public double DistanceTo(BasicPoint p) { return (p - Origin).Dot(Normal); }

        public BasicPoint Project(BasicPoint p) { return p - Normal * DistanceTo(p); }

        /// <summary>
        /// Where the infinite line meets the plane; false when it runs parallel to it.
        /// </summary>
        public bool Intersect(BasicInfiniteLine line, out BasicPoint point)
        {
            return Intersect(line.FirstPoint, line.Direction, out point);
        }

        /// <summary>
        /// Where the line through p along direction meets the plane; false when it runs parallel.
        /// </summary>
        public bool Intersect(BasicPoint p, BasicVector direction, out BasicPoint point)
        {
            point = null;
            double d = direction.Dot(Normal);
            if (Math.Abs(d) < 1e-12) return false;
            point = p + direction * (-DistanceTo(p) / d);
            return true;
        }

        /// <summary>
        /// Where the segment crosses the plane; false when it does not reach it.
        /// </summary>
        public bool Intersect(BasicLine line, out BasicPoint point)
        {
            point = null;
            double a = DistanceTo(line.Start), b = DistanceTo(line.End);
            if (a == b || (a > 0 && b > 0) || (a < 0 && b < 0)) return false;
            point = line.PointAt(a / (a - b));
            return true;
        }
    }

    /// <summary>
    /// A plane as the equation A x + B y + C z + D = 0 with (A, B, C) a unit normal.
    /// </summary>
    [Serializable]
    public class BasicImplicitPlane
    {
        public double A, B, C, D;

        public BasicImplicitPlane(BasicPoint p, BasicVector normal)
        {
            BasicVector n = normal.Normalized();
            A = n.x; B = n.y; C = n.z;
            D = -(A * p.x + B * p.y + C * p.z);
        }

        public BasicImplicitPlane(BasicPoint a, BasicPoint b, BasicPoint c) : this(a, (b - a) * (c - a)) { }

        public double DistanceTo(BasicPoint p) { return A * p.x + B * p.y + C * p.z + D; }

        /// <summary>
        /// Moves p along projection until it lies in the plane; null when projection runs parallel.
        /// </summary>
        public BasicPoint Project(BasicPoint p, BasicVector projection)
        {
            double d = A * projection.x + B * projection.y + C * projection.z;
            if (Math.Abs(d) < 1e-12) return null;
            return p + projection * (-DistanceTo(p) / d);
        }
    }
}
