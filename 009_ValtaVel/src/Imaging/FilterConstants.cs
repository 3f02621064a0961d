namespace Imaging
{
	/// <summary>
	/// Contrast setting that leaves the image unchanged.
	/// </summary>
	public static class ContrastEnhancement
	{
		public const int Balanced = -1;
	}

	/// <summary>
	/// Sharpness setting that leaves the image unchanged.
	/// </summary>
	public static class SharpenConvolutionMatrix3x3
	{
		public const int NoSharpening = -1;
	}

	/// <summary>
	/// Presence (midtone) setting that leaves the image unchanged.
	/// </summary>
	public static class MidtoneBias
	{
		public const int MidtoneNoBias = 11;
	}
}
