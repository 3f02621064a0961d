using System.Drawing;

namespace Imaging
{
    public static class PixelPointExtensions
    {
        /// <summary>
        /// The pixel the point lies nearest to.
        /// </summary>
        public static Point ToPoint(this PointF p) { return Point.Round(p); }
    }
}
