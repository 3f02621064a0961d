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
        }

        /// <summary>
        /// Results come back through targets passed by ref. The one-coefficient and
        /// three-coefficient forms differ only in how many terms they apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CorrectXRadialDistortion(double b, int width, int height, ref double[] targets)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CorrectXRadialDistortion(double a, double b, double c, int width, int height, ref double[] targets)
        {
        }

        /// <summary>
        /// Each overload returns a new Bitmap rather than changing the EditableBitmap given to the
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double b)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double b, double d)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double a, double b, double c)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CorrectRadialDistortion(double a, double b, double c, double d)
        {
            return null;
        }

        /// <summary>
        /// Static, so it does not use the stored bitmap. statusFunc receives progress updates of
        /// the Calibration.UpdateStatus type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap CorrectDepthDistortion(EditableBitmap bmp, BasicMatrix rectfication, Grid grid, Calibration.UpdateStatus statusFunc)
        {
            return null;
        }
    }
}
