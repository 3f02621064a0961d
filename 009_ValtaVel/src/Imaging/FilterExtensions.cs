/*
 * Per-pixel extension methods on EditableBitmap that rewrite a bitmap in place: colour inversion,
 * absolute difference against a second bitmap, a 3x3 edge enhancement gated by a threshold, and a
 * levels remap with a midtone exponent. Each walks the pixels through ForEachPixel, which hands
 * the callback a linear pixel index; EdgeEnhance turns it into x and y as index % width and index
 * / width. Every method writes back the pixel's own alpha.
 */
using System;
using System.Diagnostics;
using System.Drawing;

namespace Imaging
{
    #region Invert
    public static class InvertFilter
    {
        #region Functions (1)

        public static void Invert(this EditableBitmap bmp)
        {
            bmp.ForEachPixel((y) => {
                var c = bmp.GetPixel(y);
                // Fully transparent pixels are left untouched. The others get each colour channel
                // mirrored, e.g. R 200 becomes 55.
                if(c.A > 0)
                {
                    int r = 255 - c.R;
                    int g = 255 - c.G;
                    int b = 255 - c.B;
                    bmp.SetPixel(y, Color.FromArgb(c.A, r, g, b));
                }
            });
        }

        #endregion Functions
    }
    #endregion

    #region Difference
    public static class DifferenceFilter
    {
        /// <summary>
        /// diffAgainst is read at the same linear index as bmp, so the two must share dimensions
        /// for pixels to line up. The absolute difference of two 0-255 channels already lies in
        /// 0-255.
        /// </summary>
        public static void Difference(this EditableBitmap bmp, EditableBitmap diffAgainst)
        {
            bmp.ForEachPixel((y) => {
                var c = bmp.GetPixel(y);
                var d = diffAgainst.GetPixel(y);
                int r = Math.Abs(c.R - d.R); r = bmp.CapRGB(r);
                int g = Math.Abs(c.G - d.G); g = bmp.CapRGB(g);
                int b = Math.Abs(c.B - d.B); b = bmp.CapRGB(b);

                bmp.SetPixel(y, Color.FromArgb(c.A, r, g, b));
            });
        }
    }
    #endregion

    #region EdgeEnhance
    public static class EdgeFilter
    {
        public static void EdgeEnhance(this EditableBitmap target, int nThreshold)
        {
            // Neighbours are read from this copy, not from target, so pixels already rewritten in
            // this pass do not feed into later ones.
            EditableBitmap source = new EditableBitmap(target);
            int width = source.PixelWidth;
            int height = source.PixelHeight;
            target.ForEachPixel((i) =>
            {
                int x = i % width;
                int y = i / width;
                // Border pixels lack a full 3x3 neighbourhood and are left unchanged.
                if(x == 0 || x == width - 1 || y == 0 || y == height - 1)
                {
                    return;
                }
                var center = source.GetPixel(x, y);
                var mr = new ConvolutionalUtils.MatrixRGB()
                {
                    TopLeftColor = source.GetPixel(x-1, y-1),
                    MiddleLeftColor = source.GetPixel(x-1, y),
                    BottomLeftColor = source.GetPixel(x-1, y+1),
                    TopMiddleColor = source.GetPixel(x, y-1),
                    BottomMiddleColor = source.GetPixel(x, y+1),
                    TopRightColor = source.GetPixel(x+1, y-1),
                    MiddleRightColor = source.GetPixel(x+1, y),
                    BottomRightColor = source.GetPixel(x+1, y+1)
                };
                // Expands to the absolute value of 9 times the centre minus the sum of the eight
                // neighbours. A flat area of 100 gives 900 - 800 = 100, the pixel's own value; a
                // centre of 100 among neighbours of 50 gives 900 - 400 = 500 before CapRGB.
                int dR = Math.Abs(center.R - ((mr.BottomLeftColor.R - center.R)
                    + (mr.BottomMiddleColor.R - center.R) + (mr.BottomRightColor.R - center.R)
                    + (mr.TopLeftColor.R - center.R) + (mr.TopMiddleColor.R - center.R)
                    + (mr.TopRightColor.R - center.R) + (mr.MiddleLeftColor.R - center.R)
                        + (mr.MiddleRightColor.R - center.R)));
                int dG = Math.Abs(center.G - ((mr.BottomLeftColor.G - center.G)
                    + (mr.BottomMiddleColor.G - center.G) + (mr.BottomRightColor.G - center.G)
                    + (mr.MiddleLeftColor.G - center.G) + (mr.MiddleRightColor.G - center.G)
                    + (mr.TopLeftColor.G - center.G) + (mr.TopMiddleColor.G - center.G)
                    + (mr.TopRightColor.G - center.G)));
                int dB = Math.Abs(center.B - ((mr.BottomLeftColor.B - center.B)
                    + (mr.BottomMiddleColor.B - center.B) + (mr.BottomRightColor.B - center.B)
                    + (mr.MiddleLeftColor.B - center.B) + (mr.MiddleRightColor.B - center.B)
                    + (mr.TopLeftColor.B - center.B) + (mr.TopMiddleColor.B - center.B)
                    + (mr.TopRightColor.B - center.B)));
                // Channels over the threshold take the enhanced value; the others keep the original.
                int r = center.R, g = center.G, b = center.B;
                if(dR > nThreshold)
                {
                    Debug.WriteLine($"({x}, {y}) dR: {dR}");
                    r = target.CapRGB(dR);
                }
                if (dB > nThreshold)
                {
                    Debug.WriteLine($"({x}, {y}) dB: {dB}");
                    b = target.CapRGB(dB);
                }
                if (dG > nThreshold)
                {
                    Debug.WriteLine($"({x}, {y}) dG: {dG}");
                    g = target.CapRGB(dG);
                }
                target.SetPixel(i, Color.FromArgb(center.A, r, g, b));
            });
        }
    }
    #endregion

    #region Midtone
    public static class LevelFilter
    {
        /// <summary>
        /// Maps each channel as 255 * ((value - low) / (high - low)) ^ midtone, truncated and
        /// passed through CapRGB. high must exceed low for the ratio to run from 0 at low to 1 at
        /// high.
        /// </summary>
        public static void Levels(this EditableBitmap bmp, int low, int high, float midtone = 1)
        {
            bmp.ForEachPixel((y) => {
                var c = bmp.GetPixel(y);
                int l = c.R;
                // Example: low 50, high 200 and value 125 give a ratio of 0.5. That becomes 127
                // with midtone 1 and 63 with midtone 2.
                double v = Math.Pow((double)(l - low) / (high-low), midtone);
                int r = (int)(255 * v); r = bmp.CapRGB(r);
                l = c.G;
                v = Math.Pow((double)(l - low) / (high - low), midtone);
                int g = (int)(255 * v); g = bmp.CapRGB(g);
                l = c.B;
                v = Math.Pow((double)(l - low) / (high - low), midtone);
                int b = (int)(255 * v); b = bmp.CapRGB(b);
                bmp.SetPixel(y, Color.FromArgb(c.A, r, g, b));
            });
        }
    }
    #endregion
}
