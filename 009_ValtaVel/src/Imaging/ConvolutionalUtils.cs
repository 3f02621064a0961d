using System.Drawing;

namespace Imaging
{
	public static class ConvolutionalUtils
	{
		/// <summary>
		/// The eight neighbours of a pixel in a 3x3 window.
		/// </summary>
		public class MatrixRGB
		{
			public Color TopLeftColor { get; set; }
			public Color TopMiddleColor { get; set; }
			public Color TopRightColor { get; set; }
			public Color MiddleLeftColor { get; set; }
			public Color MiddleRightColor { get; set; }
			public Color BottomLeftColor { get; set; }
			public Color BottomMiddleColor { get; set; }
			public Color BottomRightColor { get; set; }
		}
	}
}
