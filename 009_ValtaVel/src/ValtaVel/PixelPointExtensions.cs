using System;
using GarviZo;

namespace ValtaVel
{
    public static class PixelPointExtensions
    {
        /// <summary>
        /// A point in millimetres as a point in the pixels of an image of the given pixel size.
        /// </summary>
        public static BasicPoint ConvertTo(this BasicPoint millimeters, MillimetersPerPixel pixelSize)
        {
            return new BasicPoint(millimeters.x / pixelSize.MillimetersPerPixelX, millimeters.y / pixelSize.MillimetersPerPixelY, millimeters.z);
        }

        /// <summary>
        /// The point with its coordinates converted to T (for example int, which rounds them).
        /// </summary>
        public static BasicPoint ConvertTo<T>(this BasicPoint p) where T : struct, IConvertible
        {
            return new BasicPoint(Convert.ToDouble(Convert.ChangeType(p.x, typeof(T))), Convert.ToDouble(Convert.ChangeType(p.y, typeof(T))), Convert.ToDouble(Convert.ChangeType(p.z, typeof(T))));
        }
    }
}
