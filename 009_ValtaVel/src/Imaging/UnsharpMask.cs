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
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap ProcessImage(
			EditableBitmap source,
			float sigma,
			TParameter percent)
		{
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] BuildKernel(int Length, double Weight)
		{
			return null;
		}
	}
}
