using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PhotoshopTweak
{
    public static class ImageUtility
    {
        /// <summary>
        /// Auto levels in place: each colour channel is stretched so that its darkest value
        /// becomes 0 and its lightest 255. A channel with a single value is left as it is.
        /// </summary>
        public static void AutoLevels(Bitmap bitmap)
        {
            var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            var data = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            var bytes = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);

            // BGRA order: channels 0..2 are blue, green and red; alpha is kept.
            var min = new[] { 255, 255, 255 };
            var max = new[] { 0, 0, 0 };
            for (int y = 0; y < data.Height; y++)
                for (int x = 0; x < data.Width; x++)
                    for (int c = 0; c < 3; c++)
                    {
                        int v = bytes[y * data.Stride + x * 4 + c];
                        if (v < min[c]) min[c] = v;
                        if (v > max[c]) max[c] = v;
                    }
            for (int y = 0; y < data.Height; y++)
                for (int x = 0; x < data.Width; x++)
                    for (int c = 0; c < 3; c++)
                    {
                        if (max[c] <= min[c]) continue;
                        int i = y * data.Stride + x * 4 + c;
                        bytes[i] = (byte)((bytes[i] - min[c]) * 255 / (max[c] - min[c]));
                    }

            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            bitmap.UnlockBits(data);
        }
    }
}
