using System;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A line without ends through FirstPoint along Direction (a unit vector).
    /// </summary>
    [Serializable]
    public class BasicInfiniteLine
    {
        public BasicPoint FirstPoint { get; set; }

        public BasicVector Direction { get; set; }

        public BasicInfiniteLine(BasicPoint firstPoint, BasicVector direction)
        {
            FirstPoint = firstPoint;
            Direction = direction.Normalized();
        }

        public BasicInfiniteLine(BasicPoint from, BasicPoint through) : this(from, through - from) { }

        public BasicPoint PointAt(double distance) { return FirstPoint + Direction * distance; }

        /// <summary>
        /// The signed distance along the line from FirstPoint to the foot of p.
        /// </summary>
        public double ParameterOf(BasicPoint p) { return (p - FirstPoint).Dot(Direction); }

        public BasicPoint ClosestPoint(BasicPoint p) { return PointAt(ParameterOf(p)); }

        public double DistanceTo(BasicPoint p) { return ClosestPoint(p).DistanceFrom(p); }

        /// <summary>
        /// The shortest distance between this line and the segment.
        /// </summary>
        public double DistanceTo(BasicLine segment)
        {
            BasicVector u = segment.Vector, w0 = segment.Start - FirstPoint;
            double a = u.Dot(u), b = u.Dot(Direction), d = u.Dot(w0), e = Direction.Dot(w0);
            double denom = a - b * b;
            double s = denom < 1e-12 ? 0 : (b * e - d) / denom;
            return DistanceTo(segment.PointAt(Math.Max(0, Math.Min(1, s))));
        }

        public override string ToString() { return $"Line through {FirstPoint} along {Direction}"; }
    }
}
