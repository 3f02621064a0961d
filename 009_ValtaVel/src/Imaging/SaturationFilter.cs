using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class SaturationFilter
    {
        /// <summary>
        /// amount is an integer strength applied in place to bmp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Desaturate(this EditableBitmap bmp, int amount)
        {
            // amount is a percentage: each pixel moves that far from its colour towards its own
            // grey (luma), 100 leaving greys only.
            bmp.ForEachPixel(i =>
            {
                var c = bmp.GetPixel(i);
                double grey = c.R * 0.299 + c.G * 0.587 + c.B * 0.114;
                int Mix(int v) => bmp.CapRGB((int)System.Math.Round(v + (grey - v) * amount / 100.0));
                bmp.SetPixel(i, System.Drawing.Color.FromArgb(c.A, Mix(c.R), Mix(c.G), Mix(c.B)));
            });
        }
    }
}
