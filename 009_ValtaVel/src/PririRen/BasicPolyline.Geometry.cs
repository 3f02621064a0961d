using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
    /// <summary>
    /// The IBasicGeometry side of BasicPolyline. Parameter t is the share of the length run from
    /// the first point (0) to the last (1).
    /// </summary>
    public partial class BasicPolyline : IBasicGeometry
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        public void Tessellate(BasicTesselation target)
        {
            foreach (BasicPoint p in Points) target.AddPoint(p);
        }

        /// <summary>
        /// Each segment moved dist to its right (zView at the viewer); neighbours meet where
        /// their offset lines cross.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            List<BasicLine> lines = ConvertToBasicLines().Where(l => l.Length > 0).ToList();
            if (lines.Count == 0) throw new ArithmeticException("Polyline has no length");
            List<BasicLine> moved = new List<BasicLine>();
            foreach (BasicLine l in lines) moved.Add((BasicLine)l.GetOffset(dist, ref zView));
            List<BasicPoint> points = new List<BasicPoint> { moved[0].Start };
            for (int i = 1; i < moved.Count; i++)
                points.Add(moved[i - 1].Intersect(moved[i], out BasicPoint corner, false) ? corner : moved[i].Start);
            points.Add(moved[moved.Count - 1].End);
            return new BasicPolyline(points);
        }

        public void AddToBounds(BoundingBox b)
        {
            foreach (BasicPoint p in Points) b.ExpandToInclude(p);
        }

        public IBasicGeometry BuildTransformed(BasicMatrix m) { return new BasicPolyline(Points.Select(p => m.Transform(p)).ToList()); }

        public IBasicGeometry BuildReversed() { return new BasicPolyline(Points.Select(p => p.Clone()).Reverse().ToList()); }

        /// <summary>
        /// The points of extendWith carried on after these; a line or polyline extends a polyline.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            List<BasicPoint> more;
            if (extendWith is BasicPolyline pl) more = pl.Points.Skip(1).ToList();
            else if (extendWith is IBasicLine) more = new List<BasicPoint> { extendWith.EndPoint };
            else return null;
            return new BasicPolyline(Points.Select(p => p.Clone()).Concat(more.Select(p => p.Clone())).ToList());
        }

        public IBasicGeometry BuildWithLength(double length) { return BuildWithLength(length, PtToMove.EndPt); }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            return BuildWithLength(finalLength, ptToChange, new TParameter(0.5));
        }

        /// <summary>
        /// Cuts or carries on the end segments along their own directions; null when the new
        /// length is not above zero.
        /// </summary>
        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
        {
            double length = Length;
            if (finalLength <= 0 || length == 0) return null;
            switch (ptToChange)
            {
                case PtToMove.EndPt:
                    return WithEndAt(finalLength);
                case PtToMove.StartPt:
                    return ((BasicPolyline)BuildReversed()).WithEndAt(finalLength).BuildReversed();
                default:
                    double g = growFrom;
                    BasicPolyline head = (BasicPolyline)((BasicPolyline)BuildReversed()).WithEndAt(length * (1 - g) + finalLength * g).BuildReversed();
                    return head.WithEndAt(finalLength);
            }
        }

        /// <summary>
        /// The polyline cut at distance d from its start, or carried on along its last segment.
        /// </summary>
        private BasicPolyline WithEndAt(double d)
        {
            List<BasicPoint> points = new List<BasicPoint> { Points[0].Clone() };
            double run = 0;
            for (int i = 1; i < Points.Count; i++)
            {
                double seg = Points[i - 1].DistanceFrom(Points[i]);
                if (run + seg >= d || i == Points.Count - 1)
                {
                    points.Add(new BasicLine(Points[i - 1], Points[i]).PointAt(seg == 0 ? 1 : (d - run) / seg));
                    return new BasicPolyline(points);
                }
                run += seg;
                points.Add(Points[i].Clone());
            }
            return new BasicPolyline(points);
        }

        public IBasicGeometry Clone() { return new BasicPolyline(Points.Select(p => p.Clone()).ToList()); }

        /// <summary>
        /// The segment holding parameter t and the parameter within it.
        /// </summary>
        private BasicLine SegmentAt(double t, out double local)
        {
            List<BasicLine> lines = ConvertToBasicLines();
            double d = t * Length, run = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                double seg = lines[i].Length;
                if (d <= run + seg || i == lines.Count - 1)
                {
                    local = seg == 0 ? 0 : (d - run) / seg;
                    return lines[i];
                }
                run += seg;
            }
            local = 0;
            return new BasicLine(Points[0], Points[0]);
        }

        public BasicPoint ParametricPoint(TParameter t) { return SegmentAt(t, out double local).PointAt(local); }

        public BasicVector ParametricVector(TParameter t) { return SegmentAt(t, out _).Direction; }

        private double ParameterOf(BasicPoint p, bool clamped)
        {
            List<BasicLine> lines = ConvertToBasicLines();
            double length = Length, run = 0, best = double.MaxValue, bestT = 0;
            if (length == 0) return 0;
            for (int i = 0; i < lines.Count; i++)
            {
                bool first = i == 0, last = i == lines.Count - 1;
                double local = lines[i].ParameterOf(p, true);
                // Off the ends, the unclamped parameter runs on along the end segments.
                if (!clamped && ((first && lines[i].ParameterOf(p, false) < 0) || (last && lines[i].ParameterOf(p, false) > 1)))
                    local = lines[i].ParameterOf(p, false);
                double dist = lines[i].PointAt(local).DistanceFrom(p);
                if (dist < best)
                {
                    best = dist;
                    bestT = (run + local * lines[i].Length) / length;
                }
                run += lines[i].Length;
            }
            return bestT;
        }

        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            double t = ParameterOf(p, clamped);
            p = ParametricPoint(new TParameter(t));
            return new TParameter(t);
        }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return new TParameter(ParameterOf(p, clamped)); }

        public BasicPoint StartPoint { get { return Points[0]; } }

        public BasicPoint EndPoint { get { return Points[Points.Count - 1]; } }

        public BasicVector StartVector { get { return ParametricVector(new TParameter(0)); } }

        public BasicVector EndVector { get { return ParametricVector(new TParameter(1)); } }

        public bool Valid { get { return Points.Count > 1 && Length > 0; } }

        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            double length = Length, done = 0;
            BasicPolyline rest = (BasicPolyline)Clone();
            foreach (double d in t.Select(p => (double)p).Where(d => d > 0 && d < 1).OrderBy(d => d))
            {
                double cut = d * length - done;
                pieces.Add(rest.WithEndAt(cut));
                rest = (BasicPolyline)((BasicPolyline)rest.BuildReversed()).WithEndAt(rest.Length - cut).BuildReversed();
                done = d * length;
            }
            pieces.Add(rest);
            return pieces;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            return Break(p.Select(x => GetParameter(x, true)).ToList());
        }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Polyline";
            info["Points"] = Points.Count;
            info["Length"] = Length;
        }

        public BasicPoint GetExtentPoint(BasicVector direction)
        {
            return Points.OrderByDescending(p => p.Vector.Dot(direction)).First().Clone();
        }
    }
}
