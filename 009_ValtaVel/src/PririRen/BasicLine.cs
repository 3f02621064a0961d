using System;
using System.IO;
using System.Xml.Serialization;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A straight segment from Start to End. Parameter t runs from 0 at Start to 1 at End.
    /// </summary>
    [Serializable]
    public partial class BasicLine
    {
        [XmlElement("start")]
        public BasicPoint Start { get; set; }

        [XmlElement("end")]
        public BasicPoint End { get; set; }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; the line is then a point at the origin.
        /// </summary>
        public BasicLine() : this(new BasicPoint(), new BasicPoint()) { }

        public BasicLine(BasicPoint start, BasicPoint end)
        {
            Start = start;
            End = end;
        }

        public static BasicLine CreateFromStartEnd(BasicPoint start, BasicPoint end) { return new BasicLine(start, end); }

        public static BasicLine CreateFrom(BinaryReader reader)
        {
            BasicPoint start = BasicPoint.CreateFrom(reader);
            return new BasicLine(start, BasicPoint.CreateFrom(reader));
        }

        public void BinarySerializeOut(BinaryWriter writer)
        {
            Start.BinarySerializeOut(writer);
            End.BinarySerializeOut(writer);
        }

        [XmlIgnore]
        public BasicPoint StartPoint { get { return Start; } }

        [XmlIgnore]
        public BasicPoint EndPoint { get { return End; } }

        public BasicPoint PointAtStart() { return Start.Clone(); }

        public BasicPoint PointAtEnd() { return End.Clone(); }

        /// <summary>
        /// End minus Start.
        /// </summary>
        [XmlIgnore]
        public BasicVector Vector { get { return End - Start; } }

        /// <summary>
        /// The unit vector from Start towards End.
        /// </summary>
        [XmlIgnore]
        public BasicVector Direction { get { return Vector.Normalized(); } }

        [XmlIgnore]
        public double Length { get { return Start.DistanceFrom(End); } }

        public BasicPoint PointAt(double t) { return Start + Vector * t; }

        /// <summary>
        /// The parameter of the point on the line nearest to p; clamped keeps it within the segment.
        /// </summary>
        public double ParameterOf(BasicPoint p, bool clamped)
        {
            BasicVector v = Vector;
            double l2 = v.LengthSquared;
            if (l2 == 0) return 0;
            double t = (p - Start).Dot(v) / l2;
            return clamped ? Math.Max(0, Math.Min(1, t)) : t;
        }

        public BasicPoint ClosestPoint(BasicPoint p, bool clamped) { return PointAt(ParameterOf(p, clamped)); }

        /// <summary>
        /// The distance from p to the nearest point of the segment.
        /// </summary>
        public double DistanceTo(BasicPoint p) { return ClosestPoint(p, true).DistanceFrom(p); }

        /// <summary>
        /// Crosses the two lines in the XY plane. Returns false for parallel lines, and, when
        /// withinSegments is set, when the crossing lies outside either segment.
        /// </summary>
        public bool Intersect(BasicLine other, out BasicPoint point, bool withinSegments = true)
        {
            point = null;
            BasicVector r = Vector, s = other.Vector;
            double denom = r.x * s.y - r.y * s.x;
            if (Math.Abs(denom) < 1e-12) return false;
            BasicVector qp = other.Start - Start;
            double t = (qp.x * s.y - qp.y * s.x) / denom;
            double u = (qp.x * r.y - qp.y * r.x) / denom;
            if (withinSegments && (t < -1e-9 || t > 1 + 1e-9 || u < -1e-9 || u > 1 + 1e-9)) return false;
            point = PointAt(t);
            return true;
        }

        public BasicLine Reversed() { return new BasicLine(End.Clone(), Start.Clone()); }

        public BasicLine Transformed(BasicMatrix m) { return new BasicLine(m.Transform(Start), m.Transform(End)); }

        public override string ToString() { return $"Line {Start} - {End}"; }
    }
}
