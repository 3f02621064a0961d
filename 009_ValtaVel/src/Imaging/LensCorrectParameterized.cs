using FenreLor;
using GarviZo;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Imaging
{
    /// <summary>
    /// The Obsolete attribute is marked as an error, so any code that references this class fails
    /// to compile.
    /// </summary>
    [Obsolete("This style of equation based correction is not used. Grid correction is preferred", true)]
    public class LensCorrectParameterized
    {
        EditableBitmap bitmap;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LensCorrectParameterized(EditableBitmap source)
        {
            bitmap = source;
        }

        /// <summary>
        /// Results come back through targets passed by ref. The one-coefficient and
        /// three-coefficient forms differ only in how many terms they apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CorrectXRadialDistortion(double b, int width, int height, ref double[] targets)
        {
            CorrectXRadialDistortion(0, b, 0, width, height, ref targets);
        }
        /// <summary>
        /// Each target is an x in pixels; it moves along x as the radial polynomial
        /// a r^3 + b r^2 + c r + d (d = 1 - a - b - c, r in half the smaller side) scales its
        /// distance from the centre.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CorrectXRadialDistortion(double a, double b, double c, int width, int height, ref double[] targets)
        {
            double d = 1 - a - b - c, radius = Math.Min(width, height) / 2.0, centre = (width - 1) / 2.0;
            for (int i = 0; i < targets.Length; i++)
            {
                double r = Math.Abs(targets[i] - centre) / radius;
                targets[i] = centre + (targets[i] - centre) * (((a * r + b) * r + c) * r + d);
            }
        }

        /// <summary>
        /// Each overload returns a new Bitmap rather than changing the EditableBitmap given to the
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double b)
        {
            return CorrectRadialDistortion(0, b, 0, 1 - b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double b, double d)
        {
            return CorrectRadialDistortion(0, b, 0, d);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double a, double b, double c)
        {
            return CorrectRadialDistortion(a, b, c, 1 - a - b - c);
        }
        /// <summary>
        /// Each corrected pixel takes the source pixel at its distance from the centre scaled by
        /// a r^3 + b r^2 + c r + d (r in half the smaller side); pixels from outside the source are
        /// left transparent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double a, double b, double c, double d)
        {
            var result = new EditableBitmap(bitmap.Width, bitmap.Height);
            result.Fill(Color.Transparent);
            double radius = Math.Min(bitmap.Width, bitmap.Height) / 2.0, cx = (bitmap.Width - 1) / 2.0, cy = (bitmap.Height - 1) / 2.0;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    double dx = x - cx, dy = y - cy, r = Math.Sqrt(dx * dx + dy * dy) / radius;
                    double scale = ((a * r + b) * r + c) * r + d;
                    int sx = (int)Math.Round(cx + dx * scale), sy = (int)Math.Round(cy + dy * scale);
                    if (bitmap.ContainsPoint(sx, sy))
                        result.SetPixel(x, y, bitmap.GetPixel(sx, sy));
                }
            return result.ToBitmap();
        }

        /// <summary>
        /// Static, so it does not use the stored bitmap. statusFunc receives progress updates of
        /// the Calibration.UpdateStatus type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap CorrectDepthDistortion(EditableBitmap bmp, BasicMatrix rectfication, Grid grid, Calibration.UpdateStatus statusFunc)
        {
            // Each corrected pixel is rectified by the matrix, and then takes the source pixel the
            // grid says that place was photographed at; progress is reported row by row.
            var result = new EditableBitmap(bmp.Width, bmp.Height, bmp.PixelFormat);
            result.Fill(Color.White);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    BasicPoint rectified = rectfication.Transform(new BasicPoint(x, y));
                    float sx = (float)rectified.X, sy = (float)rectified.Y;
                    grid.GetUncorrectedLocation(ref sx, ref sy);
                    int ix = (int)Math.Round(sx), iy = (int)Math.Round(sy);
                    if (bmp.ContainsPoint(ix, iy))
                        result.SetPixel(x, y, bmp.GetPixel(ix, iy));
                }
                statusFunc?.Invoke(100 * (y + 1) / bmp.Height, result, "Correcting depth distortion");
            }
            return result;
        }
    }
}
