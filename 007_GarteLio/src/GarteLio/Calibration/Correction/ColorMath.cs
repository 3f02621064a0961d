namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Colour-space conversions used by the colour correctors.
	/// </summary>
	public static class ColorMath
	{
		/// <summary>
		/// Linear sRGB (R, G, B) to CIE XYZ under the sRGB D65 white; white (1, 1, 1) gives
		/// Y = 1.
		/// </summary>
		public static float[] RGBtoXYZ(float[] rgb)
		{
			return new float[]
			{
				0.4124564f * rgb[0] + 0.3575761f * rgb[1] + 0.1804375f * rgb[2],
				0.2126729f * rgb[0] + 0.7151522f * rgb[1] + 0.0721750f * rgb[2],
				0.0193339f * rgb[0] + 0.1191920f * rgb[1] + 0.9503041f * rgb[2],
			};
		}
	}
}
