using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class MedianFilter
    {
        /// <summary>
        /// amount is a float, so fractional strengths can be passed. The bitmap is changed in
        /// place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Median(this EditableBitmap bmp, float amount)
        {
            // amount is the window's radius in pixels; each channel takes its median over the
            // window (smaller at the edges).
            int radius = (int)System.Math.Round(amount);
            if (radius < 1)
                return;
            using (EditableBitmap source = bmp.Clone())
            {
                var r = new System.Collections.Generic.List<int>();
                var g = new System.Collections.Generic.List<int>();
                var b = new System.Collections.Generic.List<int>();
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        r.Clear(); g.Clear(); b.Clear();
                        for (int wy = System.Math.Max(0, y - radius); wy <= System.Math.Min(bmp.Height - 1, y + radius); wy++)
                            for (int wx = System.Math.Max(0, x - radius); wx <= System.Math.Min(bmp.Width - 1, x + radius); wx++)
                            {
                                var c = source.GetPixel(wx, wy);
                                r.Add(c.R); g.Add(c.G); b.Add(c.B);
                            }
                        r.Sort(); g.Sort(); b.Sort();
                        bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(source.GetPixel(x, y).A, r[r.Count / 2], g[g.Count / 2], b[b.Count / 2]));
                    }
            }
        }
    }
}
