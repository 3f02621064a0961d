using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Box blur as horizontal and vertical passes over an EditableBitmap, both taking the same
    /// range.
    /// </summary>
    public static class BoxBlurFilter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlur(this EditableBitmap bmp, int range)
        {
            bmp.BoxBlurHorizontal(range);
            bmp.BoxBlurVertical(range);
        }

        /// <summary>
        /// Each pixel becomes the mean of the pixels up to range either side of it in its row
        /// (fewer at the edges), channel by channel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlurHorizontal(this EditableBitmap bmp, int range)
        {
            BoxBlurLines(bmp, range, bmp.Height, bmp.Width, (line, i) => new System.Drawing.Point(i, line));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlurVertical(this EditableBitmap bmp, int range)
        {
            BoxBlurLines(bmp, range, bmp.Width, bmp.Height, (line, i) => new System.Drawing.Point(line, i));
        }

        private static void BoxBlurLines(EditableBitmap bmp, int range, int lines, int length, System.Func<int, int, System.Drawing.Point> at)
        {
            var line = new System.Drawing.Color[length];
            for (int l = 0; l < lines; l++)
            {
                for (int i = 0; i < length; i++)
                    line[i] = bmp.GetPixel(at(l, i).X, at(l, i).Y);
                int a = 0, r = 0, g = 0, b = 0, n = 0;
                for (int i = 0; i < System.Math.Min(range, length); i++)
                {
                    a += line[i].A; r += line[i].R; g += line[i].G; b += line[i].B; n++;
                }
                for (int i = 0; i < length; i++)
                {
                    if (i + range < length)
                    {
                        var c = line[i + range]; a += c.A; r += c.R; g += c.G; b += c.B; n++;
                    }
                    if (i - range - 1 >= 0)
                    {
                        var c = line[i - range - 1]; a -= c.A; r -= c.R; g -= c.G; b -= c.B; n--;
                    }
                    var p = at(l, i);
                    bmp.SetPixel(p.X, p.Y, System.Drawing.Color.FromArgb((a + n / 2) / n, (r + n / 2) / n, (g + n / 2) / n, (b + n / 2) / n));
                }
            }
        }
    }
}
