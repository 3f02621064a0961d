using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
    /// <summary>
    /// A curve of its own (not a line or an arc), with the closest-point search the pick code asks of it.
    /// </summary>
    public abstract class BasicCurve2D
    {
        public abstract TParameter GetParameter(BasicPoint p, bool clamped);

        public abstract BasicPoint ParametricPoint(TParameter t);

        /// <summary>
        /// The point of the curve (within its ends) nearest to the given one.
        /// </summary>
        public BasicPoint closest_To_RawPoint_Finite(BasicPoint p) { return ParametricPoint(GetParameter(p, true)); }
    }

    /// <summary>
    /// A rational Bezier curve: control points with weights, evaluated over t from 0 to 1.
    /// </summary>
    public class RationalBezierCurve : BasicCurve2D, IBasicGeometry
    {
        protected BasicPoint[] points;
        protected double[] weights;

        public RationalBezierCurve(IList<BasicPoint> controlPoints, IList<double> controlWeights = null)
        {
            points = controlPoints.ToArray();
            weights = controlWeights?.ToArray() ?? Enumerable.Repeat(1.0, points.Length).ToArray();
        }

        public int Degree { get { return points.Length - 1; } }

        /// <summary>
        /// The first and the last control point, where the curve starts and ends.
        /// </summary>
        public BasicPoint Lo { get { return points[0]; } }
        public BasicPoint Hi { get { return points[points.Length - 1]; } }

        public TParameter oldMarker { get; set; }

        /// <summary>
        /// The point at t, by de Casteljau's construction on the weighted (homogeneous) points.
        /// </summary>
        public override BasicPoint ParametricPoint(TParameter t)
        {
            double[] x = new double[points.Length], y = new double[points.Length], z = new double[points.Length], w = new double[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                x[i] = points[i].x * weights[i]; y[i] = points[i].y * weights[i]; z[i] = points[i].z * weights[i]; w[i] = weights[i];
            }
            for (int r = 1; r < points.Length; r++)
                for (int i = 0; i < points.Length - r; i++)
                {
                    x[i] += (x[i + 1] - x[i]) * t; y[i] += (y[i + 1] - y[i]) * t; z[i] += (z[i + 1] - z[i]) * t; w[i] += (w[i + 1] - w[i]) * t;
                }
            return new BasicPoint(x[0] / w[0], y[0] / w[0], z[0] / w[0]);
        }

        /// <summary>
        /// The direction of the curve at t (unit length).
        /// </summary>
        public BasicVector ParametricVector(TParameter t)
        {
            double h = 1e-6, a = Math.Max(0, t - h), b = Math.Min(1, t + h);
            return (ParametricPoint(new TParameter(b)) - ParametricPoint(new TParameter(a))).Normalized();
        }

        private List<BasicPoint> Samples(int count = 0)
        {
            int n = count > 0 ? count : 16 * Math.Max(1, Degree);
            List<BasicPoint> list = new List<BasicPoint>();
            for (int i = 0; i <= n; i++) list.Add(ParametricPoint(new TParameter((double)i / n)));
            return list;
        }

        public void Tessellate(BasicTesselation target)
        {
            foreach (BasicPoint p in Samples()) target.AddPoint(p);
        }

        public override TParameter GetParameter(BasicPoint p, bool clamped)
        {
            List<BasicPoint> s = Samples(64);
            int best = 0;
            for (int i = 1; i < s.Count; i++)
                if (s[i].DistanceFrom(p) < s[best].DistanceFrom(p)) best = i;
            return new TParameter(best / 64.0);
        }

        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            TParameter t = GetParameter(p, clamped);
            p = ParametricPoint(t);
            return t;
        }

        public BasicPoint StartPoint { get { return Lo; } }
        public BasicPoint EndPoint { get { return Hi; } }
        public BasicVector StartVector { get { return ParametricVector(TParameter.Zero); } }
        public BasicVector EndVector { get { return ParametricVector(new TParameter(1)); } }

        public double Length
        {
            get
            {
                List<BasicPoint> s = Samples();
                double l = 0;
                for (int i = 1; i < s.Count; i++) l += s[i].DistanceFrom(s[i - 1]);
                return l;
            }
        }

        public bool Valid { get { return points.Length >= 2; } }

        public void AddToBounds(BoundingBox b)
        {
            foreach (BasicPoint p in Samples()) b.ExpandToInclude(p);
        }

        public IBasicGeometry BuildTransformed(BasicMatrix m) { return new RationalBezierCurve(points.Select(m.Transform).ToList(), weights); }

        public IBasicGeometry BuildReversed() { return new RationalBezierCurve(Enumerable.Reverse(points).ToList(), Enumerable.Reverse(weights).ToList()); }

        public IBasicGeometry Clone() { return new RationalBezierCurve(points.Select(p => new BasicPoint(p)).ToList(), weights); }

        /// <summary>
        /// The two curves either side of t, cut by de Casteljau's construction.
        /// </summary>
        public void Split(double t, out RationalBezierCurve first, out RationalBezierCurve second)
        {
            int n = points.Length;
            BasicPoint[] hp = points.Select((p, i) => new BasicPoint(p.x * weights[i], p.y * weights[i], p.z * weights[i])).ToArray();
            double[] w = (double[])weights.Clone();
            List<BasicPoint> left = new List<BasicPoint>(), right = new List<BasicPoint>();
            List<double> lw = new List<double>(), rw = new List<double>();
            for (int r = 0; r < n; r++)
            {
                left.Add(hp[0]); lw.Add(w[0]);
                right.Insert(0, hp[n - 1 - r]); rw.Insert(0, w[n - 1 - r]);
                for (int i = 0; i < n - 1 - r; i++)
                {
                    hp[i] = new BasicPoint(hp[i].x + (hp[i + 1].x - hp[i].x) * t, hp[i].y + (hp[i + 1].y - hp[i].y) * t, hp[i].z + (hp[i + 1].z - hp[i].z) * t);
                    w[i] += (w[i + 1] - w[i]) * t;
                }
            }
            first = new RationalBezierCurve(left.Select((p, i) => new BasicPoint(p.x / lw[i], p.y / lw[i], p.z / lw[i])).ToList(), lw);
            second = new RationalBezierCurve(right.Select((p, i) => new BasicPoint(p.x / rw[i], p.y / rw[i], p.z / rw[i])).ToList(), rw);
        }

        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            RationalBezierCurve rest = this;
            double done = 0;
            foreach (double cut in t.Select(p => (double)p).Where(p => p > 0 && p < 1).OrderBy(p => p))
            {
                rest.Split((cut - done) / (1 - done), out RationalBezierCurve piece, out rest);
                pieces.Add(piece);
                done = cut;
            }
            pieces.Add(rest);
            return pieces;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p) { return Break(p.Select(q => GetParameter(q, true)).ToList()); }

        /// <summary>
        /// The curve moved sideways (in the plane seen along zView) by dist: each control point is
        /// moved along the normal at its own place on the curve.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            BasicVector view = zView;
            List<BasicPoint> moved = new List<BasicPoint>();
            for (int i = 0; i < points.Length; i++)
            {
                BasicVector normal = (view * ParametricVector(new TParameter((double)i / Degree))).Normalized();
                moved.Add(points[i] + normal * dist);
            }
            return new RationalBezierCurve(moved, weights);
        }

        /// <summary>
        /// A curve joined with one that starts where it ends gives one curve of both control
        /// polygons only when both are lines; otherwise null (they cannot be one Bezier curve).
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            RationalBezierCurve c = extendWith as RationalBezierCurve;
            if (Degree == 1 && c != null && c.Degree == 1 && Hi.SameAs(c.Lo, 1e-9)
                && ((Hi - Lo) * (c.Hi - c.Lo)).Length < 1e-9 && (Hi - Lo).Dot(c.Hi - c.Lo) > 0)
                return new RationalBezierCurve(new List<BasicPoint> { Lo, c.Hi });
            return null;
        }

        public IBasicGeometry BuildWithLength(double length) { return BuildWithLength(length, PtToMove.EndPt); }

        /// <summary>
        /// The curve cut to the given length, from the end that is not moved; a curve is never
        /// made longer.
        /// </summary>
        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            double total = Length;
            if (finalLength >= total || total == 0) return Clone();
            Split(ptToChange == PtToMove.StartPt ? 1 - finalLength / total : finalLength / total, out RationalBezierCurve first, out RationalBezierCurve second);
            return ptToChange == PtToMove.StartPt ? second : first;
        }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom) { return BuildWithLength(finalLength, ptToChange); }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Degree"] = Degree;
            info["Length"] = Length;
        }

        public BasicPoint GetExtentPoint(BasicVector direction)
        {
            return Samples().OrderByDescending(p => p.Vector.Dot(direction)).First();
        }
    }
}
