using ValtaVel;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Filters applied specifically for building realistic synthetic defect test sets
    /// </summary>
    public static class SyntheticDistortionFilter
    {
        
        /// <summary>
        /// Returns a new distorted bitmap that imitates a two-camera barrel lens, for use in
        /// synthetic test sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap ApplyTwoCameraBarrelDistortion(this EditableBitmap source)
        {
            // Each half of the image is one camera's: every pixel takes the source pixel at its
            // place in that half, moved outwards by TransformValue along each axis from the half's
            // centre. What comes from outside the half is white.
            var result = new EditableBitmap(source.Width, source.Height, source.PixelFormat);
            int half = source.Width / 2;
            for (int y = 0; y < source.Height; y++)
                for (int x = 0; x < source.Width; x++)
                {
                    int left = x < half ? 0 : half, width = x < half ? half : source.Width - half;
                    float cx = left + (width - 1) / 2f, cy = (source.Height - 1) / 2f;
                    float u = (x - cx) / (width / 2f), v = (y - cy) / (source.Height / 2f);
                    int sx = (int)System.Math.Round(cx + TransformValue(u) * width / 2f), sy = (int)System.Math.Round(cy + TransformValue(v) * source.Height / 2f);
                    result.SetPixel(x, y, sx >= left && sx < left + width && sy >= 0 && sy < source.Height ? source.GetPixel(sx, sy) : System.Drawing.Color.White);
                }
            return result;
        }

        /// <param name="maxVignettingStrength">The maximum color/intensity gain around the left and right edges of the image</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap ApplyLineScannerLighting(
            this EditableBitmap source,
            // vignetting
            float maxVignettingStrength = 0.1f,
            // gradient
            float gradientStrength = 0.15f,
            // lighting banding
            int bandingFrequencyMin = 20,
            int bandingFrequencyMax = 100,
            float bandingStrength = 0.60f, // 1 being the absolute maximum brightness applied, where the min being -1 or "as close to black as possible"
            float distributionAbove = 0.25f
            )
        {
            // Across the scan line (x): darker towards both ends by up to maxVignettingStrength and
            // a straight gradient of gradientStrength from left to right. Along the scan (y): bands
            // of random length (bandingFrequencyMin to bandingFrequencyMax rows), each a random
            // level, above zero (towards white) for distributionAbove of them and below (towards
            // black) for the rest, scaled by bandingStrength.
            var random = new System.Random();
            var result = source.Clone();
            var band = new float[source.Height];
            for (int y = 0; y < source.Height;)
            {
                int length = random.Next(bandingFrequencyMin, bandingFrequencyMax + 1);
                float level = (float)random.NextDouble() * (random.NextDouble() < distributionAbove ? 1 : -1) * bandingStrength;
                for (int end = System.Math.Min(source.Height, y + length); y < end; y++)
                    band[y] = level;
            }
            for (int y = 0; y < source.Height; y++)
                for (int x = 0; x < source.Width; x++)
                {
                    float across = source.Width > 1 ? x / (float)(source.Width - 1) : 0.5f;
                    float edge = 2 * across - 1;
                    float gain = (1 - maxVignettingStrength * edge * edge) * (1 + gradientStrength * (across - 0.5f));
                    int Light(int value)
                    {
                        float lit = value * gain;
                        lit = band[y] >= 0 ? lit + (255 - lit) * band[y] : lit * (1 + band[y]);
                        return lit < 0 ? 0 : lit > 255 ? 255 : (int)System.Math.Round(lit);
                    }
                    var c = source.GetPixel(x, y);
                    result.SetPixel(x, y, System.Drawing.Color.FromArgb(c.A, Light(c.R), Light(c.G), Light(c.B)));
                }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float TransformValue(float value)
        {
            // a barrel lens: a place a fraction value from the centre to the edge shows what lies
            // further out, by a tenth of the cube
            return value * (1 + 0.1f * value * value);
        }
    }
}
