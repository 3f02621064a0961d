using System.Drawing;

namespace Imaging
{
	/// <summary>
	/// A one-bit image: a pixel is set (true) where the source pixel is light, with a grey
	/// intensity of at least half, and clear (false) where it is dark.
	/// </summary>
	public class BitImage
	{
		public readonly int width;
		public readonly int height;

		/// <summary>
		/// One entry per pixel, row by row; see IndexesToImg.
		/// </summary>
		public readonly bool[] pixels;

		public int rows => height;

		public BitImage(EditableBitmap source)
		{
			width = source.Width;
			height = source.Height;
			pixels = new bool[width * height];
			source.ForEachPixel(i => pixels[i] = source.NPixelIntensity((uint)(i % width), (uint)(i / width)) >= 0.5);
		}

		public int IndexesToImg(int x, int y) => y * width + x;

		public bool this[int x, int y]
		{
			get { return pixels[IndexesToImg(x, y)]; }
			set { pixels[IndexesToImg(x, y)] = value; }
		}

		public bool At(int x, int y) => pixels[IndexesToImg(x, y)];
	}
}
