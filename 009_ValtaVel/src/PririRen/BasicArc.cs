using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A circular arc about Center from Start to End, turning counterclockwise about Normal
    /// (so a normal of -Z makes a clockwise arc in the XY plane).
    /// </summary>
    [Serializable]
    public partial class BasicArc
    {
        [XmlElement("start")]
        public BasicPoint Start { get; set; }

        [XmlElement("end")]
        public BasicPoint End { get; set; }

        [XmlElement("center")]
        public BasicPoint Center { get; set; }

        [XmlElement("normal")]
        public BasicVector Normal { get; set; }

        public BasicArc() : this(new BasicPoint(), new BasicPoint(), new BasicPoint(), BasicVector.UnitZ) { }

        public BasicArc(BasicPoint center, BasicPoint start, BasicPoint end, BasicVector normal)
        {
            Center = center;
            Start = start;
            End = end;
            Normal = normal.Normalized();
        }

        /// <summary>
        /// An arc in the XY plane running the given way.
        /// </summary>
        public BasicArc(BasicPoint center, BasicPoint start, BasicPoint end, ArcDirection direction)
            : this(center, start, end, direction == ArcDirection.CounterClockwise ? BasicVector.UnitZ : -BasicVector.UnitZ) { }

        [XmlIgnore]
        public BasicPoint StartPoint { get { return Start; } }

        [XmlIgnore]
        public BasicPoint EndPoint { get { return End; } }

        [XmlIgnore]
        public double Radius { get { return Center.DistanceFrom(Start); } }

        [XmlIgnore]
        public ArcDirection Direction { get { return Normal.z < 0 ? ArcDirection.Clockwise : ArcDirection.CounterClockwise; } }

        /// <summary>
        /// Start and end meet: the arc goes all the way round.
        /// </summary>
        [XmlIgnore]
        public bool IsCircle { get { return Start.SameAs(End, 1e-9); } }

        /// <summary>
        /// Unit vector from Center to Start, the zero direction of the arc's angles.
        /// </summary>
        private BasicVector U { get { return (Start - Center).Normalized(); } }

        private BasicVector V { get { return Normal * U; } }

        /// <summary>
        /// The angle of p about Normal, from Start, in radians in [0, 2 pi).
        /// </summary>
        public double AngleOf(BasicPoint p)
        {
            BasicVector d = p - Center;
            double a = Math.Atan2(d.Dot(V), d.Dot(U));
            return a < 0 ? a + 2 * Math.PI : a;
        }

        /// <summary>
        /// The angle swept from Start to End in radians, in (0, 2 pi]; a closed arc sweeps 2 pi.
        /// </summary>
        [XmlIgnore]
        public double SweepRadians
        {
            get
            {
                double a = AngleOf(End);
                return a < 1e-12 ? 2 * Math.PI : a;
            }
        }

        [XmlIgnore]
        public double Length { get { return Radius * SweepRadians; } }

        /// <summary>
        /// The point at angle (radians) from Start about Normal.
        /// </summary>
        public BasicPoint PointAtAngle(double angle)
        {
            double r = Radius;
            return Center + U * (r * Math.Cos(angle)) + V * (r * Math.Sin(angle));
        }

        /// <summary>
        /// The point at parameter t, 0 at Start and 1 at End.
        /// </summary>
        public BasicPoint PointAt(double t) { return PointAtAngle(t * SweepRadians); }

        /// <summary>
        /// True when the direction from Center to p lies within the sweep.
        /// </summary>
        public bool InSweep(BasicPoint p) { return AngleOf(p) <= SweepRadians + 1e-12; }

        /// <summary>
        /// The tangent (unit) at parameter t, in the direction of travel.
        /// </summary>
        public BasicVector TangentAt(double t) { return (Normal * (PointAt(t) - Center)).Normalized(); }

        /// <summary>
        /// The box of the arc: its ends plus every axis extreme of the circle that lies in the sweep.
        /// </summary>
        [XmlIgnore]
        public BoundingBox Bounds
        {
            get
            {
                BoundingBox b = new BoundingBox(Start, End);
                double r = Radius;
                foreach (BasicVector axis in new[] { BasicVector.UnitX, BasicVector.UnitY, BasicVector.UnitZ })
                {
                    BasicVector inPlane = axis - Normal * axis.Dot(Normal);
                    if (inPlane.Length < 1e-12) continue;
                    inPlane = inPlane.Normalized() * r;
                    foreach (BasicPoint p in new[] { Center + inPlane, Center - inPlane })
                        if (InSweep(p)) b.ExpandToInclude(p);
                }
                return b;
            }
        }

        /// <summary>
        /// Points along the arc, no further than tolerance from it, Start and End included.
        /// </summary>
        public List<BasicPoint> TessellateWithin(double tolerance)
        {
            double r = Radius, sweep = SweepRadians;
            double step = tolerance <= 0 || tolerance >= r ? Math.PI / 2 : 2 * Math.Acos(1 - tolerance / r);
            int n = Math.Max(1, (int)Math.Ceiling(sweep / step));
            List<BasicPoint> points = new List<BasicPoint>(n + 1);
            for (int i = 0; i < n; i++) points.Add(PointAtAngle(sweep * i / n));
            points.Add(End.Clone());
            return points;
        }

        public BasicArc Transformed(BasicMatrix m)
        {
            return new BasicArc(m.Transform(Center), m.Transform(Start), m.Transform(End), m.Transform(Normal));
        }

        public BasicArc Reversed() { return new BasicArc(Center.Clone(), End.Clone(), Start.Clone(), -Normal); }
    }

    /// <summary>
    /// A full circle about Center in the plane of Normal.
    /// </summary>
    [Serializable]
    public partial class BasicCircle
    {
        [XmlElement("center")]
        public BasicPoint Center { get; set; }

        [XmlElement("radius")]
        public double Radius { get; set; }

        [XmlElement("normal")]
        public BasicVector Normal { get; set; }

        public BasicCircle() : this(new BasicPoint(), 0) { }

        public BasicCircle(BasicPoint center, double radius) : this(center, radius, BasicVector.UnitZ) { }

        public BasicCircle(BasicPoint center, double radius, BasicVector normal)
        {
            Center = center;
            Radius = radius;
            Normal = normal.Normalized();
        }

        [XmlIgnore]
        public ArcDirection Direction { get { return Normal.z < 0 ? ArcDirection.Clockwise : ArcDirection.CounterClockwise; } }

        [XmlIgnore]
        public double Length { get { return 2 * Math.PI * Radius; } }
    }

    /// <summary>
    /// An ellipse about Center; MajorAxis runs from the center to the end of the long axis and
    /// Ratio is the short axis over the long one.
    /// </summary>
    [Serializable]
    public partial class BasicEllipse
    {
        [XmlElement("center")]
        public BasicPoint Center { get; set; }

        [XmlElement("majorAxis")]
        public BasicVector MajorAxis { get; set; }

        [XmlElement("ratio")]
        public double Ratio { get; set; }

        [XmlElement("normal")]
        public BasicVector Normal { get; set; }

        public BasicEllipse() : this(new BasicPoint(), BasicVector.UnitX, 1) { }

        public BasicEllipse(BasicPoint center, BasicVector majorAxis, double ratio)
        {
            Center = center;
            MajorAxis = majorAxis;
            Ratio = ratio;
            Normal = BasicVector.UnitZ;
        }

        /// <summary>
        /// The point at angle (radians) from the major axis.
        /// </summary>
        public BasicPoint PointAtAngle(double angle)
        {
            BasicVector minor = (Normal * MajorAxis) * Ratio;
            return Center + MajorAxis * Math.Cos(angle) + minor * Math.Sin(angle);
        }
    }

    /// <summary>
    /// A run of straight segments through Points.
    /// </summary>
    [Serializable]
    public partial class BasicPolyline
    {
        [XmlArray("points")]
        public List<BasicPoint> Points { get; set; }

        public BasicPolyline() : this(new List<BasicPoint>()) { }

        public BasicPolyline(List<BasicPoint> points) { Points = points; }

        /// <summary>
        /// One line per pair of neighbouring points.
        /// </summary>
        public List<BasicLine> ConvertToBasicLines()
        {
            List<BasicLine> lines = new List<BasicLine>();
            for (int i = 1; i < Points.Count; i++) lines.Add(new BasicLine(Points[i - 1], Points[i]));
            return lines;
        }

        [XmlIgnore]
        public double Length
        {
            get
            {
                double l = 0;
                for (int i = 1; i < Points.Count; i++) l += Points[i - 1].DistanceFrom(Points[i]);
                return l;
            }
        }
    }
}
