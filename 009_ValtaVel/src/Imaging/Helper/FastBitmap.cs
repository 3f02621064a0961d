using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace Imaging.Helper {
	/// <summary>
	/// Holds a copy of the pixel bytes so pixels can be read and written without going through GDI+
	/// per pixel.
	/// </summary>
	internal class FastBitmap
    {
		Bitmap bitmap;
		System.Drawing.Imaging.BitmapData bitmapData;
		byte[] pixelData;
		int width;
		int height;
		int bitsPerPixel;
		IntPtr scan0;
		public int Width {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return width;
			}
		}

		public int Height {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return height;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Color GetPixel(int x, int y) {
			Color clr = Color.Empty;

			// Get color components count
			int cCount = bitsPerPixel / 8;

			// Get start index of the specified pixel
			int i = ((y * bitmapData.Width) + x) * cCount;

			// Only overrun past the end is caught; a negative x or y produces a negative index,
			// which the array indexer rejects.
			if (i >= pixelData.Length)
			{
				// i will be equal or greater than pixelData.Length if pixel coords lie outside image bounds
				throw new ArgumentOutOfRangeException("x, y", "Pixel coordinates are out of image bounds.");
			}

			if (bitsPerPixel == 32) // For 32 bpp get Red, Green, Blue and Alpha
			{
				byte a = pixelData[i + 3];
				byte b = pixelData[i];
				byte g = pixelData[i + 1];
				byte r = pixelData[i + 2];
				clr = Color.FromArgb(a, r, g, b);
			}
			if (bitsPerPixel == 24) // For 24 bpp get Red, Green and Blue
			{
				byte b = pixelData[i];
				byte g = pixelData[i + 1];
				byte r = pixelData[i + 2];
				clr = Color.FromArgb(r, g, b);
			}
			if (bitsPerPixel == 8) // For 8 bpp get color value (Red, Green and Blue values are the same)
			{
				byte c = pixelData[i];
				clr = Color.FromArgb(c, c, c);
			}

			return clr;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPixelIndex(int x, int y) {
			// Get color components count
			int cCount = bitsPerPixel / 8;

			// Get start index of the specified pixel
			int i = ((y * bitmapData.Stride) + (x) * cCount);

			// Returns -1 instead of throwing when a full pixel would not fit before the end of the
			// buffer.
			if (i > pixelData.Length - cCount - 1)
				return -1;

			return i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPixel(int x, int y, Color clr) {
			// Get color components count
			int cCount = bitsPerPixel / 8;

			// Get start index of the specified pixel
			int i = ((y * bitmapData.Width) + x) * cCount;

			if (i >= pixelData.Length)
			{
				throw new ArgumentOutOfRangeException("x, y", "Pixel coordinates are out of image bounds.");
			}

			if (bitsPerPixel == 32) // For 32 bpp set Red, Green, Blue and Alpha
			{
				pixelData[i + 3] = clr.A;
				pixelData[i + 0] = clr.B;
				pixelData[i + 1] = clr.G;
				pixelData[i + 2] = clr.R;
			}
			if (bitsPerPixel == 24) // For 24 bpp set Red, Green and Blue
			{
				pixelData[i + 0] = clr.B;
				pixelData[i + 1] = clr.G;
				pixelData[i + 2] = clr.R;
			}
			if (bitsPerPixel == 8) // For 8 bpp set color value (Red, Green and Blue values are the same)
			{
				// In 8 bpp only the blue component is stored.
				pixelData[i] = clr.B;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateBitmap(PixelFormat pf) {
			bitmap = new Bitmap(width, height, pf);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FastBitmap(ref Bitmap source, PixelFormat pixelFormat) {
			var rect = new Rectangle(0, 0, source.Width, source.Height);
			try {
				using var locked = source.Lock();
				width = source.Width;
				height = source.Height;

				bitmapData = locked.BitmapData;
				// The pixel size comes from the requested format, while the bytes are always
				// locked as 24 bpp, so the two can disagree.
				bitsPerPixel = Image.GetPixelFormatSize(pixelFormat);
				scan0 = bitmapData.Scan0;
				pixelData = source.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb).Scan0.Copy();
			} catch {
				// On failure the image is replaced by a full-size copy in the requested format,
				// and the caller's reference is updated through ref.
				source = source.Clone(rect, pixelFormat);
				pixelData = source.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb).Scan0.Copy();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FastBitmap(ref Bitmap source) {
            try {
				using var locked = source.Lock();
				width = source.Width;
				height = source.Height;

				bitmapData = locked.BitmapData;
				bitsPerPixel = Image.GetPixelFormatSize(source.PixelFormat);
				scan0 = bitmapData.Scan0;
				pixelData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb).Scan0.Copy();
			} catch {
				source = source.Clone(new Rectangle(0, 0, source.Width, source.Height), source.PixelFormat);
				pixelData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb).Scan0.Copy();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReturnBuffer() {
			try {
				// Hands the pixel array to the shared pool for reuse, keyed by size, so the array
				// should not be used after this call.
				BitmapPool.Add(width, height, pixelData);
			} catch {
				// the data array can be left to the GC if the pool does not take it
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Unlock(bool applyChanges) {
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
			if (bitmap != null)
				bitmap.Dispose();

			bitmap = null;
			pixelData = null;
			bitsPerPixel = 0;
			bitmapData = null;
		}
	}
}
