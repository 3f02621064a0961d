namespace ValtaVel
{
    using global::System;
    using global::System.Drawing;
    using global::System.Runtime.CompilerServices;

    /// <summary>
    /// Point-in-shape tests on System.Drawing.PointF.
    /// </summary>
    public static class PointFExtensions
    {
        public static GarviZo.BasicPoint ToBasicPoint(this PointF p)
        {
            return new GarviZo.BasicPoint(p.X, p.Y);
        }

        /// <summary>
        /// Corners are passed in order a, b, c, d around the shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInQuadrilateral(this PointF p, PointF a, PointF b, PointF c, PointF d)
        {
            return p.IsInTriangle(a, b, c) || p.IsInTriangle(a, c, d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInTriangle(this PointF p, PointF a, PointF b, PointF c)
        {
            float ab = Orientation(a, b, p), bc = Orientation(b, c, p), ca = Orientation(c, a, p);
            return (ab >= 0 && bc >= 0 && ca >= 0) || (ab <= 0 && bc <= 0 && ca <= 0);
        }

        /// <summary>
        /// Returns a signed float, so its sign can report which side of a line a point lies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static float Orientation(PointF a, PointF b, PointF c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }
    }
}
