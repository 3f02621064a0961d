using GarviZo;
using SkiaSharp;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// CPU counterpart to DeltaEMaskGeneratorOpenCL. Both CreateMask overloads take the same
    /// leading image and offset parameters.
    /// </summary>
    public class DeltaEMaskGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitImage CreateMask(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false)
        {
            // A pixel belongs to the mask where its colour differs from the reference's by more
            // than threshold (CIE76 delta E, the offsets added to each image's lightness). With
            // rejectShadows a difference that is only darker, its colour change (times
            // shadowSensitivity) under the threshold, is a shadow and stays out. Unless noSmoothing,
            // each pixel then takes the majority of its 3 x 3 neighbourhood.
            int width = targetImage.Width, height = targetImage.Height;
            var mask = new BitImage(new EditableBitmap(width, height));
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    ToLab(referenceImage.GetPixel(x, y), out double l0, out double a0, out double b0);
                    ToLab(targetImage.GetPixel(x, y), out double l1, out double a1, out double b1);
                    double dl = l1 + targetImageOffset - (l0 + referenceImageOffset), da = a1 - a0, db = b1 - b0;
                    double chroma = System.Math.Sqrt(da * da + db * db);
                    bool on = System.Math.Sqrt(dl * dl + chroma * chroma) > threshold;
                    if (on && rejectShadows && dl < 0 && chroma * shadowSensitivity < threshold)
                        on = false;
                    mask[x, y] = on;
                }
            if (noSmoothing)
                return mask;
            var smoothed = new BitImage(new EditableBitmap(width, height));
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int on = 0, count = 0;
                    for (int ny = System.Math.Max(0, y - 1); ny <= System.Math.Min(height - 1, y + 1); ny++)
                        for (int nx = System.Math.Max(0, x - 1); nx <= System.Math.Min(width - 1, x + 1); nx++)
                        {
                            count++;
                            if (mask[nx, ny])
                                on++;
                        }
                    smoothed[x, y] = 2 * on > count;
                }
            return smoothed;
        }

        /// <summary>
        /// CIE L*a*b* of an sRGB colour (D65 white).
        /// </summary>
        private static void ToLab(SKColor color, out double l, out double a, out double b)
        {
            double Linear(byte v) => v / 255.0 <= 0.04045 ? v / 255.0 / 12.92 : System.Math.Pow((v / 255.0 + 0.055) / 1.055, 2.4);
            double r = Linear(color.Red), g = Linear(color.Green), bl = Linear(color.Blue);
            double F(double t) => t > 216.0 / 24389 ? System.Math.Pow(t, 1.0 / 3) : (24389.0 / 27 * t + 16) / 116;
            double fx = F((0.4124564 * r + 0.3575761 * g + 0.1804375 * bl) / 0.95047);
            double fy = F(0.2126729 * r + 0.7151522 * g + 0.0721750 * bl);
            double fz = F((0.0193339 * r + 0.1191920 * g + 0.9503041 * bl) / 1.08883);
            l = 116 * fy - 16;
            a = 500 * (fx - fy);
            b = 200 * (fy - fz);
        }

        /// <summary>
        /// Unlike CreateMask, the blur radius and extraction sensitivity are explicit here, and
        /// there is no noSmoothing switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitImage CreateMaskFiltered(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold, float extractionSensitivity, int blurRadius = 5, bool rejectShadows = true)
        {
            // Both images are box-blurred first, which does the smoothing; the threshold is
            // divided by the extraction sensitivity.
            SKBitmap Blurred(SKBitmap image)
            {
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                using (var editable = new EditableBitmap(data.ToArray()))
                {
                    editable.BoxBlur(blurRadius);
                    return editable.SKBitmap;
                }
            }
            using (var reference = Blurred(referenceImage))
            using (var target = Blurred(targetImage))
                return CreateMask(reference, referenceImageOffset, target, targetImageOffset, threshold / extractionSensitivity, rejectShadows, 1.0f, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeltaEMaskGenerator()
        {
        }
    }
}
