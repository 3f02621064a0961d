using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class BrightnessFilter
    {
        /// <summary>
        /// Three parallel seven-entry tables of values in 0..1, each increasing. The arrays must
        /// keep equal lengths for index-matched use.
        /// </summary>
        static double[] curveLevels = new double[] { .03921568627, .2039215686, .3411764706, .6901960784000001, .8352941176, .9490196077999999, .9921568627 };
        static double[] darkestLevels = new double[] { .02352941176, .1176470588, .1882352941, .3764705882, .5058823529, .7058823529, .9176470588 };
        static double[] brightestLevels = new double[] { .07450980392, .3803921569, .6274509804, .9411764706, .9803921569, .9960784314, 1 };

        /// <summary>
        /// splined defaults to false. Changes are made in place on bmp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Brightness(this EditableBitmap bmp, int amount, bool splined = false)
        {
            // amount runs from -100 to 100. The tone curve passes through the points curveLevels maps
            // to: at -100 the darker darkestLevels, at 100 the brighter brightestLevels, between them mixed by
            // the amount, with black and white kept; splined rounds the corners (Catmull-Rom).
            double t = System.Math.Max(-100, System.Math.Min(100, amount)) / 100.0;
            var xs = new double[curveLevels.Length + 2];
            var ys = new double[curveLevels.Length + 2];
            xs[xs.Length - 1] = ys[ys.Length - 1] = 1;
            for (int i = 0; i < curveLevels.Length; i++)
            {
                xs[i + 1] = curveLevels[i];
                ys[i + 1] = curveLevels[i] + t * ((t < 0 ? curveLevels[i] - darkestLevels[i] : brightestLevels[i] - curveLevels[i]));
            }
            var table = new int[256];
            for (int v = 0; v < 256; v++)
            {
                double x = v / 255.0;
                int k = 0;
                while (k < xs.Length - 2 && x > xs[k + 1])
                    k++;
                double u = (x - xs[k]) / (xs[k + 1] - xs[k]);
                double y = ys[k] + u * (ys[k + 1] - ys[k]);
                if (splined)
                {
                    double before = k > 0 ? ys[k - 1] : ys[k], after = k + 2 < ys.Length ? ys[k + 2] : ys[k + 1];
                    y = 0.5 * (2 * ys[k] + (ys[k + 1] - before) * u + (2 * before - 5 * ys[k] + 4 * ys[k + 1] - after) * u * u + (3 * ys[k] - before - 3 * ys[k + 1] + after) * u * u * u);
                }
                table[v] = bmp.CapRGB((int)System.Math.Round(y * 255));
            }
            bmp.ForEachPixel(i =>
            {
                var c = bmp.GetPixel(i);
                bmp.SetPixel(i, System.Drawing.Color.FromArgb(c.A, table[c.R], table[c.G], table[c.B]));
            });
        }
    }
}
