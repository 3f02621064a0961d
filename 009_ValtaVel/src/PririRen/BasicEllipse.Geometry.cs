using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
    /// <summary>
    /// The IBasicGeometry side of BasicEllipse: the whole ellipse, from the end of the major axis
    /// round about Normal and back. Parameter t is the share of the angle (t = angle / 2 pi).
    /// </summary>
    public partial class BasicEllipse : IBasicGeometry
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        private BasicPoint At(double t) { return PointAtAngle(t * 2 * Math.PI); }

        private BasicVector TangentAt(double t)
        {
            double a = t * 2 * Math.PI;
            BasicVector minor = (Normal * MajorAxis) * Ratio;
            return (MajorAxis * -Math.Sin(a) + minor * Math.Cos(a)).Normalized();
        }

        /// <summary>
        /// Points round the ellipse, no further than tolerance from it.
        /// </summary>
        private List<BasicPoint> Points(double tolerance)
        {
            double r = MajorAxis.Length;
            double step = tolerance <= 0 || tolerance >= r ? Math.PI / 2 : 2 * Math.Acos(1 - tolerance / r);
            int n = Math.Max(4, (int)Math.Ceiling(2 * Math.PI / step));
            return Enumerable.Range(0, n + 1).Select(i => At((double)i / n)).ToList();
        }

        public void Tessellate(BasicTesselation target)
        {
            foreach (BasicPoint p in Points(target.Tolerance)) target.AddPoint(p);
        }

        /// <summary>
        /// The offset of an ellipse is no ellipse.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            throw new ArithmeticException("An ellipse has no elliptic offset");
        }

        public void AddToBounds(BoundingBox b)
        {
            BasicVector minor = (Normal * MajorAxis) * Ratio;
            double ex = Math.Sqrt(MajorAxis.x * MajorAxis.x + minor.x * minor.x);
            double ey = Math.Sqrt(MajorAxis.y * MajorAxis.y + minor.y * minor.y);
            double ez = Math.Sqrt(MajorAxis.z * MajorAxis.z + minor.z * minor.z);
            b.ExpandToInclude(new BasicPoint(Center.x - ex, Center.y - ey, Center.z - ez));
            b.ExpandToInclude(new BasicPoint(Center.x + ex, Center.y + ey, Center.z + ez));
        }

        public IBasicGeometry BuildTransformed(BasicMatrix m)
        {
            BasicVector minor = m.Transform((Normal * MajorAxis) * Ratio), major = m.Transform(MajorAxis);
            return new BasicEllipse(m.Transform(Center), major, minor.Length / major.Length) { Normal = (major * minor).Normalized() };
        }

        public IBasicGeometry BuildReversed() { return new BasicEllipse(Center.Clone(), MajorAxis.Clone(), Ratio) { Normal = -Normal }; }

        /// <summary>
        /// A closed ellipse cannot be extended or cut to a length.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith) { return null; }

        public IBasicGeometry BuildWithLength(double length) { return null; }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange) { return null; }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom) { return null; }

        public IBasicGeometry Clone() { return new BasicEllipse(Center.Clone(), MajorAxis.Clone(), Ratio) { Normal = Normal.Clone() }; }

        public BasicPoint ParametricPoint(TParameter t) { return At(t); }

        public BasicVector ParametricVector(TParameter t) { return TangentAt(t); }

        /// <summary>
        /// The parameter of the nearest point: the best of 360 samples, then narrowed down.
        /// </summary>
        private double ParameterOf(BasicPoint p)
        {
            double best = 0, bestDist = double.MaxValue, step = 1.0 / 360;
            for (int i = 0; i < 360; i++)
            {
                double d = At(i * step).DistanceFrom(p);
                if (d < bestDist) { bestDist = d; best = i * step; }
            }
            for (int k = 0; k < 40; k++)
            {
                step /= 2;
                foreach (double t in new[] { best - step, best + step })
                {
                    double d = At(t).DistanceFrom(p);
                    if (d < bestDist) { bestDist = d; best = t; }
                }
            }
            return best - Math.Floor(best);
        }

        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            double t = ParameterOf(p);
            p = At(t);
            return new TParameter(t);
        }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return new TParameter(ParameterOf(p)); }

        public BasicPoint StartPoint { get { return At(0); } }

        public BasicPoint EndPoint { get { return At(1); } }

        public BasicVector StartVector { get { return TangentAt(0); } }

        public BasicVector EndVector { get { return TangentAt(1); } }

        /// <summary>
        /// Ramanujan's close estimate of the perimeter.
        /// </summary>
        public double Length
        {
            get
            {
                double a = MajorAxis.Length, b = a * Ratio, h = (a - b) * (a - b) / ((a + b) * (a + b));
                return Math.PI * (a + b) * (1 + 3 * h / (10 + Math.Sqrt(4 - 3 * h)));
            }
        }

        public bool Valid { get { return MajorAxis.Length > 0 && Ratio > 0 && Ratio <= 1; } }

        /// <summary>
        /// The pieces between the parameters, as polylines that follow the ellipse closely.
        /// </summary>
        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            List<double> cuts = new List<double> { 0 };
            cuts.AddRange(t.Select(p => (double)p).Where(d => d > 0 && d < 1).OrderBy(d => d));
            cuts.Add(1);
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            for (int i = 1; i < cuts.Count; i++)
            {
                int n = Math.Max(2, (int)Math.Ceiling((cuts[i] - cuts[i - 1]) * 360));
                pieces.Add(new BasicPolyline(Enumerable.Range(0, n + 1).Select(k => At(cuts[i - 1] + (cuts[i] - cuts[i - 1]) * k / n)).ToList()));
            }
            return pieces;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            return Break(p.Select(x => GetParameter(x, true)).ToList());
        }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Ellipse";
            info["Center"] = Center;
            info["MajorAxis"] = MajorAxis.Length;
            info["Ratio"] = Ratio;
            info["Length"] = Length;
        }

        public BasicPoint GetExtentPoint(BasicVector direction)
        {
            BasicVector minor = (Normal * MajorAxis) * Ratio;
            double a = Math.Atan2(minor.Dot(direction), MajorAxis.Dot(direction));
            return PointAtAngle(a);
        }
    }
}
