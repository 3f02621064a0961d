using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
    /// <summary>
    /// A control vertex of a displacement path: the curve parameter U it belongs to, its frame (its
    /// place and heading) and the plane its weight is measured in.
    /// </summary>
    public class BasicCurveVertex2D
    {
        public BasicCurveVertex2D(TParameter u, BasicPlane frame, BasicPlane weightPlane)
        {
            U = u;
            Frame = frame;
            WeightPlane = weightPlane;
        }

        public TParameter U { get; set; }
        public BasicPlane Frame { get; set; }
        public BasicPlane WeightPlane { get; set; }
    }

    /// <summary>
    /// A path of displacements along a curve: a Bezier curve through the places of its control
    /// vertices (pB), each vertex also carrying the parameter U of the curve it displaces.
    /// </summary>
    public class RationalBezierCurve2D : RationalBezierCurve
    {
        public BasicCurveVertex2D[] pB;

        public RationalBezierCurve2D(int degree, IList<BasicCurveVertex2D> vertices)
            : base(Enumerable.Range(0, degree + 1).Select(i => new BasicPoint()).ToList())
        {
            pB = vertices?.ToArray() ?? new BasicCurveVertex2D[degree + 1];
            if (vertices != null) BreakWeights();
        }

        /// <summary>
        /// Rebuilds the control points from the vertices' places, with all weights back at 1.
        /// </summary>
        public void BreakWeights()
        {
            points = pB.Select(v => v.Frame.Origin).ToArray();
            weights = Enumerable.Repeat(1.0, points.Length).ToArray();
        }

        /// <summary>
        /// The curve parameter U at t: the vertices' U values blended as the points are.
        /// </summary>
        public TParameter TzGet(TParameter t)
        {
            int n = pB.Length - 1;
            double u = 0, b = 1;
            for (int i = 0; i <= n; i++)
            {
                b = Binomial(n, i) * System.Math.Pow(t, i) * System.Math.Pow(1 - t, n - i);
                u += b * (pB[i]?.U ?? 0.0);
            }
            return new TParameter(u);
        }

        public TParameter find_Closest_T(BasicPoint p) { return GetParameter(p, true); }

        private static double Binomial(int n, int k)
        {
            double r = 1;
            for (int i = 1; i <= k; i++) r = r * (n - k + i) / i;
            return r;
        }
    }

    public static class CurveGeometryExtensions
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IBasicGeometry, RationalBezierCurve2D> displacementPaths
            = new System.Runtime.CompilerServices.ConditionalWeakTable<IBasicGeometry, RationalBezierCurve2D>();

        extension(IBasicGeometry geometry)
        {
            /// <summary>
            /// The displacement path kept for a geometry; null until one is set.
            /// </summary>
            public RationalBezierCurve2D DisplacementPath
            {
                get { return displacementPaths.TryGetValue(geometry, out RationalBezierCurve2D path) ? path : null; }
                set
                {
                    displacementPaths.Remove(geometry);
                    if (value != null) displacementPaths.Add(geometry, value);
                }
            }

            /// <summary>
            /// The part of the geometry between two parameters (0 to 1); a null end keeps the
            /// geometry to its end.
            /// </summary>
            public IBasicGeometry Clip(TParameter from, TParameter to)
            {
                List<TParameter> cuts = new List<TParameter>();
                if (from != null && from > 0) cuts.Add(from);
                if (to != null && to < 1) cuts.Add(to);
                if (cuts.Count == 0) return geometry;
                return geometry.Break(cuts)[from != null && from > 0 ? 1 : 0];
            }
        }
    }
}
