#nullable disable
using MathNet.Numerics.LinearAlgebra;
using SharpDX;
using SkiaSharp;
using GarteLio.Calibration.ImageProcessing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Detection;

/// <summary>
/// Static helpers and reference tables for colour-checker calibration. Each grey table runs from
/// darkest to lightest, and tables of the same length pair up index for index.
/// </summary>
public static class ColorCheckerPatch
{
    /// <summary>
    /// The debugger display shows the three channels, so patch arrays can be read in the watch
    /// window without expanding each entry.
    /// </summary>
    [DebuggerDisplay("R = {R}, G = {G}, B = {B}")]
    public struct RGBValue
    {
        public byte R;
        public byte G;
        public byte B;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RGBValue(byte r, byte g, byte b)
        {
            R = 0;
            G = 0;
            B = 0;
        }

        /// <summary>
        /// Indexer access by channel number, for loops that treat R, G and B alike.
        /// </summary>
        public byte this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }

    /// <summary>
    /// Target greys for the six neutral patches, darkest first. These are the last six entries of
    /// StandardColorCheckerChart in reverse order, because the chart lists its neutral row from
    /// white to black.
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] IdealValues = new ColorCheckerPatch.RGBValue[6]
    {
    new ColorCheckerPatch.RGBValue((byte) 52, (byte) 52, (byte) 52),
    new ColorCheckerPatch.RGBValue((byte) 85, (byte) 85, (byte) 85),
    new ColorCheckerPatch.RGBValue((byte) 122, (byte) 122, (byte) 121),
    new ColorCheckerPatch.RGBValue((byte) 160, (byte) 160, (byte) 160),
    new ColorCheckerPatch.RGBValue((byte) 200, (byte) 200, (byte) 200),
    new ColorCheckerPatch.RGBValue((byte) 243, (byte) 243, (byte) 242)
    };
    /// <summary>
    /// Sampled greys that pair with IdealValues by index. For example, entry 0 reads (50, 50, 51)
    /// against a target of 52, and entry 5 reads (240, 239, 236) against 243/243/242.
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] MeasuredValues = new ColorCheckerPatch.RGBValue[6]
    {
    new ColorCheckerPatch.RGBValue((byte) 50, (byte) 50, (byte) 51),
    new ColorCheckerPatch.RGBValue((byte) 81, (byte) 83, (byte) 84),
    new ColorCheckerPatch.RGBValue((byte) 119, (byte) 119, (byte) 118),
    new ColorCheckerPatch.RGBValue((byte) 159, (byte) 160, (byte) 161),
    new ColorCheckerPatch.RGBValue((byte) 199, (byte) 200, (byte) 200),
    new ColorCheckerPatch.RGBValue((byte) 240, (byte) 239, (byte) 236)
    };
    /// <summary>
    /// Reference sRGB values for the 24-patch chart in row order. Entries 0 to 17 are the colour
    /// patches, and 18 to 23 are the neutral row from white (243) down to black (52).
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] StandardColorCheckerChart = new ColorCheckerPatch.RGBValue[24]
    {
    new ColorCheckerPatch.RGBValue((byte) 115, (byte) 82, (byte) 68),
    new ColorCheckerPatch.RGBValue((byte) 194, (byte) 150, (byte) 130),
    new ColorCheckerPatch.RGBValue((byte) 98, (byte) 122, (byte) 157),
    new ColorCheckerPatch.RGBValue((byte) 87, (byte) 108, (byte) 67),
    new ColorCheckerPatch.RGBValue((byte) 133, (byte) 128, (byte) 177),
    new ColorCheckerPatch.RGBValue((byte) 103, (byte) 189, (byte) 170),
    new ColorCheckerPatch.RGBValue((byte) 214, (byte) 126, (byte) 44),
    new ColorCheckerPatch.RGBValue((byte) 80, (byte) 91, (byte) 166),
    new ColorCheckerPatch.RGBValue((byte) 193, (byte) 90, (byte) 99),
    new ColorCheckerPatch.RGBValue((byte) 94, (byte) 60, (byte) 108),
    new ColorCheckerPatch.RGBValue((byte) 157, (byte) 188, (byte) 64),
    new ColorCheckerPatch.RGBValue((byte) 224, (byte) 163, (byte) 46),
    new ColorCheckerPatch.RGBValue((byte) 56, (byte) 61, (byte) 150),
    new ColorCheckerPatch.RGBValue((byte) 70, (byte) 148, (byte) 73),
    new ColorCheckerPatch.RGBValue((byte) 175, (byte) 54, (byte) 60),
    new ColorCheckerPatch.RGBValue((byte) 231, (byte) 199, (byte) 31),
    new ColorCheckerPatch.RGBValue((byte) 187, (byte) 86, (byte) 149),
    new ColorCheckerPatch.RGBValue((byte) 8, (byte) 133, (byte) 161),
    new ColorCheckerPatch.RGBValue((byte) 243, (byte) 243, (byte) 242),
    new ColorCheckerPatch.RGBValue((byte) 200, (byte) 200, (byte) 200),
    new ColorCheckerPatch.RGBValue((byte) 160, (byte) 160, (byte) 160),
    new ColorCheckerPatch.RGBValue((byte) 122, (byte) 122, (byte) 121),
    new ColorCheckerPatch.RGBValue((byte) 85, (byte) 85, (byte) 85),
    new ColorCheckerPatch.RGBValue((byte) 52, (byte) 52, (byte) 52)
    };
    /// <summary>
    /// A second six-step grey set in the same dark-to-light order as IdealValues, so it can be
    /// compared with IdealValues entry by entry.
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] CorrectedValuesP30 = new ColorCheckerPatch.RGBValue[6]
    {
    new ColorCheckerPatch.RGBValue((byte) 50, (byte) 51, (byte) 50),
    new ColorCheckerPatch.RGBValue((byte) 86, (byte) 90, (byte) 86),
    new ColorCheckerPatch.RGBValue((byte) 120, (byte) 130, (byte) 125),
    new ColorCheckerPatch.RGBValue((byte) 164, (byte) 174, (byte) 174),
    new ColorCheckerPatch.RGBValue((byte) 208, (byte) 216, (byte) 217),
    new ColorCheckerPatch.RGBValue((byte) 247, (byte) 252, (byte) 254)
    };
    /// <summary>
    /// Ten-step grey targets, darkest first. Their length has to match D40D50SGSampled, because the
    /// two are compared by index.
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] IdealSGValues = new ColorCheckerPatch.RGBValue[10]
    {
    new ColorCheckerPatch.RGBValue((byte) 21, (byte) 21, (byte) 21),
    new ColorCheckerPatch.RGBValue((byte) 38, (byte) 40, (byte) 41),
    new ColorCheckerPatch.RGBValue((byte) 75, (byte) 70, (byte) 69),
    new ColorCheckerPatch.RGBValue((byte) 94, (byte) 95, (byte) 95),
    new ColorCheckerPatch.RGBValue((byte) 119, (byte) 122, (byte) 124),
    new ColorCheckerPatch.RGBValue((byte) 145, (byte) 145, (byte) 146),
    new ColorCheckerPatch.RGBValue((byte) 158, (byte) 158, (byte) 158),
    new ColorCheckerPatch.RGBValue((byte) 185, (byte) 185, (byte) 185),
    new ColorCheckerPatch.RGBValue((byte) 197, (byte) 197, (byte) 197),
    new ColorCheckerPatch.RGBValue((byte) 221, (byte) 224, (byte) 230)
    };
    /// <summary>
    /// Samples that pair with IdealSGValues by index. Entries 0, 2, 4 and 9 are the same in both
    /// tables, while the others differ per channel. For example, entry 1 is (34, 45, 47) against
    /// (38, 40, 41).
    /// </summary>
    public static readonly ColorCheckerPatch.RGBValue[] D40D50SGSampled = new ColorCheckerPatch.RGBValue[10]
    {
    new ColorCheckerPatch.RGBValue((byte) 21, (byte) 21, (byte) 21),
    new ColorCheckerPatch.RGBValue((byte) 34, (byte) 45, (byte) 47),
    new ColorCheckerPatch.RGBValue((byte) 75, (byte) 70, (byte) 69),
    new ColorCheckerPatch.RGBValue((byte) 82, (byte) 85, (byte) 79),
    new ColorCheckerPatch.RGBValue((byte) 119, (byte) 122, (byte) 124),
    new ColorCheckerPatch.RGBValue((byte) 134, (byte) 146, (byte) 142),
    new ColorCheckerPatch.RGBValue((byte) 148, (byte) 159, (byte) 156),
    new ColorCheckerPatch.RGBValue((byte) 180, (byte) 185, (byte) 186),
    new ColorCheckerPatch.RGBValue((byte) 192, (byte) 195, (byte) 196),
    new ColorCheckerPatch.RGBValue((byte) 221, (byte) 224, (byte) 230)
    };

    /// <summary>
    /// The Bradford cone-response matrix used for chromatic adaptation between white points. Its
    /// rows are in row-major order.
    /// </summary>
    private static readonly Matrix3x3 BradfordMatrix = new Matrix3x3(0.8951f, 0.2664f, -0.1614f, -0.7502f, 1.7135f, 0.0367f, 0.0389f, -0.0685f, 1.0296f);
    /// <summary>
    /// The inverse of BradfordMatrix. If either matrix is edited, the other must change with it, or
    /// an adapt-then-return round trip will no longer give back the input.
    /// </summary>
    private static readonly Matrix3x3 InverseBradfordMatrix = new Matrix3x3(0.986993f, -0.147054f, 0.159963f, 0.432305f, 0.51836f, 0.0492912f, -0.0085287f, 0.0400428f, 0.968487f);
    /// <summary>
    /// The D50 reference white in XYZ, normalised so that Y = 1.
    /// </summary>
    private static readonly Vector3 D50WhitePoint = new Vector3(0.9642f, 1f, 0.8251f);

    /// <summary>
    /// The sample rectangle is given by its upper-left and lower-right corners in source image
    /// coordinates.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Matrix<float> GetCCMCorrection(
      BlockBasedImage2 source,
      SKPoint ul,
      SKPoint lr)
    {
        return (Matrix<float>)null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ColorCheckerPatch.RGBValue[] GetGrayscale(
      BlockBasedImage2 source,
      SKPoint ul,
      SKPoint lr)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SKColorF[] GetPatches(
      BlockBasedImage2 source,
      SKPoint ul,
      SKPoint lr)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static float CombineSamples(List<float> values)
    {
        return 0.0f;
    }

    /// <summary>
    /// The lutSize default of 4096 sets the curve resolution. The channel argument selects which
    /// colour channel the curve is built for.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float[] GenerateNeutralizationForD40ToD50OnlyCurve(
      int channel,
      int lutSize = 4096)
    {
        return (float[])null;
    }

    /// <summary>
    /// The colour temperature is in kelvin and defaults to 4000.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float[] GenerateSensorCorrectionMatrix(
      float[] measuredN5Value,
      int colorTemperature = 4000)
    {
        return null;
    }

    /// <summary>
    /// Adapts a colour from one reference white to another. It uses the Bradford matrix pair
    /// declared above.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Vector3 ChromaticAdapt(Vector3 color, Vector3 sourceWhite, Vector3 targetWhite) => default(Vector3);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Vector3 ConvertToXyz(Vector3 color) => default(Vector3);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Vector3 ConvertFromXyz(Vector3 color) => default(Vector3);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Vector3 WhitePointFromTemperature(float temperature) => default(Vector3);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Vector3 Multiply(Matrix3x3 matrix, Vector3 vector) => default(Vector3);
}
