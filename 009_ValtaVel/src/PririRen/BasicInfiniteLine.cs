using System;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A line without ends through Origin along Direction (a unit vector).
    /// </summary>
    [Serializable]
    public class BasicInfiniteLine
    {
        public BasicPoint Origin { get; set; }

        public BasicVector Direction { get; set; }

        public BasicInfiniteLine(BasicPoint origin, BasicVector direction)
        {
            Origin = origin;
            Direction = direction.Normalized();
        }

        public BasicInfiniteLine(BasicPoint from, BasicPoint through) : this(from, through - from) { }

        public BasicPoint PointAt(double distance) { return Origin + Direction * distance; }

        /// <summary>
        /// The signed distance along the line from Origin to the foot of p.
        /// </summary>
        public double ParameterOf(BasicPoint p) { return (p - Origin).Dot(Direction); }

        public BasicPoint ClosestPoint(BasicPoint p) { return PointAt(ParameterOf(p)); }

        public double DistanceTo(BasicPoint p) { return ClosestPoint(p).DistanceFrom(p); }

        public override string ToString() { return $"Line through {Origin} along {Direction}"; }
    }
}
