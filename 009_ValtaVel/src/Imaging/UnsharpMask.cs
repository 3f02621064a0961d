using ValtaVel;
using GarviZo.Unit;
using System.Runtime.CompilerServices;

namespace Imaging
{
	/// <summary>
	/// Sharpens an image by blending each pixel with a blurred copy; the histogram is one static
	/// instance shared by all calls.
	/// </summary>
	public static class UnsharpMask
	{
		private static Histogram _histogram = new Histogram();

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int Blend(int original, int blurred, float amount)
		{
			// The difference from the blurred copy is added back, scaled by amount.
			int result = (int)System.Math.Round(original + (original - blurred) * amount);
			return result < 0 ? 0 : result > 255 ? 255 : result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap ProcessImage(
			EditableBitmap source,
			float sigma,
			TParameter percent)
		{
			// A Gaussian of that sigma, three sigmas either side, blurs a copy row-wise and then
			// column-wise; percent is how much of the difference is added back.
			int radius = System.Math.Max(1, (int)System.Math.Ceiling(3 * sigma));
			double[] kernel = BuildKernel(2 * radius + 1, sigma);
			var result = source.Clone();
			using (var rows = Convolve(source, kernel, 1, 0))
			using (var blurred = Convolve(rows, kernel, 0, 1))
			{
				float amount = (float)(percent.Datum / 100);
				result.ForEachPixel(i =>
				{
					var o = source.GetPixel(i);
					var b = blurred.GetPixel(i);
					result.SetPixel(i, System.Drawing.Color.FromArgb(o.A, Blend(o.R, b.R, amount), Blend(o.G, b.G, amount), Blend(o.B, b.B, amount)));
				});
			}
			return result;
		}

		private static EditableBitmap Convolve(EditableBitmap source, double[] kernel, int dx, int dy)
		{
			var result = source.Clone();
			int radius = kernel.Length / 2;
			for (int y = 0; y < source.Height; y++)
				for (int x = 0; x < source.Width; x++)
				{
					double r = 0, g = 0, b = 0;
					for (int k = -radius; k <= radius; k++)
					{
						// the edge pixels stand in for those beyond the image
						var c = source.GetPixel(System.Math.Min(source.Width - 1, System.Math.Max(0, x + k * dx)), System.Math.Min(source.Height - 1, System.Math.Max(0, y + k * dy)));
						r += c.R * kernel[k + radius];
						g += c.G * kernel[k + radius];
						b += c.B * kernel[k + radius];
					}
					result.SetPixel(x, y, System.Drawing.Color.FromArgb(source.GetPixel(x, y).A, (int)System.Math.Round(r), (int)System.Math.Round(g), (int)System.Math.Round(b)));
				}
			return result;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] BuildKernel(int Length, double Weight)
		{
			// A Gaussian of sigma Weight about the middle entry, summing to 1.
			var kernel = new double[Length];
			double sum = 0;
			for (int i = 0; i < Length; i++)
			{
				double d = i - (Length - 1) / 2.0;
				sum += kernel[i] = System.Math.Exp(-d * d / (2 * Weight * Weight));
			}
			for (int i = 0; i < Length; i++)
				kernel[i] /= sum;
			return kernel;
		}
	}
}
