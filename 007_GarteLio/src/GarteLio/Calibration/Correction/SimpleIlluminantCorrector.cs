using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Simple illuminant corrector
	/// Holds a 3x3 static mix matrix to get 4000K raw data into the D50 target colour space
	/// This is a simple linear matrix approach, and won't solve everything
	/// </summary>
	public static class SimpleIlluminantCorrector
	{
		/// <summary>
		/// This is a row-major 3x3 matrix where output channel r uses elements [r*3 .. r*3+2]. The
		/// negative off-diagonal terms can push a channel slightly below zero for saturated input.
		/// </summary>
		static float[] RAW_4000_TO_D50_LINEAR =
		[
			 1.0925f, 0.0783f, -0.0372f,
			 0.0461f, 1.0112f, -0.0361f,
			-0.0193f,-0.0146f,  1.0427f,
		];

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Apply4000KToD50Correction(float[] input, float[] output)
		{
			for (int r = 0; r < 3; r++)
				output[r] = RAW_4000_TO_D50_LINEAR[r * 3] * input[0] + RAW_4000_TO_D50_LINEAR[r * 3 + 1] * input[1] + RAW_4000_TO_D50_LINEAR[r * 3 + 2] * input[2];
		}
	}
}
