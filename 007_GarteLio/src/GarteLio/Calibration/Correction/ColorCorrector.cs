using System;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Color Temperature object that calculates Per-pixel corrections for 
	/// a given source white point (derived from CCT)
	/// </summary>
	public class ColorCorrector
	{
		/// <summary>
		/// These form a row-major 3x3 matrix. CalculateSourceToD50Transform sets only M00, M11 and
		/// M22, and the rest are always 0.
		/// </summary>
		private readonly float M00;
		private readonly float M01;
		private readonly float M02;
		private readonly float M10;
		private readonly float M11;
		private readonly float M12;
		private readonly float M20;
		private readonly float M21;
		private readonly float M22;

		private readonly float[] correctedSourceWhiteRGB = null;
		private readonly float[] correctedSourceWhiteXYZ = null;

		/// <summary>
		/// Create with a source white point in XYZ
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorCorrector(float[] sourceWhiteXYZ)
		{
			// Calculate source-to-target transform
			CalculateSourceToD50Transform(
				sourceWhiteXYZ[0], sourceWhiteXYZ[1], sourceWhiteXYZ[2],
				0.96422f, 1.0f, 0.82521f,
				out M00, out M01, out M02,
				out M10, out M11, out M12,
				out M20, out M21, out M22);
		}

		/// <summary>
		/// Create from a sensor correction matrix and a correlated color temperature
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorCorrector(float[] sensorCorrectionMatrix, float correlatedColorTempK)
		{
			
			// The daylight white for correlatedColorTempK (Y = 1) is mapped through the
			// row-major 3x3 sensorCorrectionMatrix.
			float wx, wy;
			CCTToChromaticity(correlatedColorTempK, out wx, out wy);
			float wX = wx / wy;
			float wY = 1.0f;
			float wZ = (1.0f - wx - wy) / wy;
			correctedSourceWhiteRGB = new float[]
			{
				sensorCorrectionMatrix[0] * wX + sensorCorrectionMatrix[1] * wY + sensorCorrectionMatrix[2] * wZ,
				sensorCorrectionMatrix[3] * wX + sensorCorrectionMatrix[4] * wY + sensorCorrectionMatrix[5] * wZ,
				sensorCorrectionMatrix[6] * wX + sensorCorrectionMatrix[7] * wY + sensorCorrectionMatrix[8] * wZ
			};
			correctedSourceWhiteXYZ = ColorMath.RGBtoXYZ(correctedSourceWhiteRGB);

			// Calculate source-to-target transform
			CalculateSourceToD50Transform(
				correctedSourceWhiteXYZ[0], correctedSourceWhiteXYZ[1], correctedSourceWhiteXYZ[2],
				0.96422f, 1.0f, 0.82521f,
				out M00, out M01, out M02,
				out M10, out M11, out M12,
				out M20, out M21, out M22);
		}

		/// <summary>
		/// Transform RGBA pixel from source to LED-3 6500K encode space
		/// </summary>
		/// <param name="sourceRGBA"></param>
		/// <param name="destRGBA"></param>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
		public void TransformPixel(float[] sourceRGBA, float[] destRGBA)
		{
			// The 3x3 transform mixes red, green and blue; alpha passes through.
			float r = sourceRGBA[0], g = sourceRGBA[1], b = sourceRGBA[2];
			destRGBA[0] = M00 * r + M01 * g + M02 * b;
			destRGBA[1] = M10 * r + M11 * g + M12 * b;
			destRGBA[2] = M20 * r + M21 * g + M22 * b;
			destRGBA[3] = sourceRGBA[3];
		}

		/// <summary>
		/// Calculate transform from source to target white point (independent scaling per channel)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CalculateSourceToD50Transform(
			float sourceX, float sourceY, float sourceZ,
			float targetX, float targetY, float targetZ,
			out float tM00, out float tM01, out float tM02,
			out float tM10, out float tM11, out float tM12,
			out float tM20, out float tM21, out float tM22)
		{
			// This is a diagonal per-axis scale in XYZ toward the D50 white (0.96422, 1.0,
			// 0.82521). For example, a source X of 0.95047 gives tM00 = 0.96422 / 0.95047 ≈
			// 1.0145. A source white equal to D50 gives the identity, and a zero source component
			// gives infinity.
			tM00 = targetX / sourceX;
			tM01 = 0.0f;
			tM02 = 0.0f;

			tM10 = 0.0f;
			tM11 = targetY / sourceY;
			tM12 = 0.0f;

			tM20 = 0.0f;
			tM21 = 0.0f;
			tM22 = targetZ / sourceZ;
		}

		/// <summary>
		/// Convert a correlated color temperature to xy chromaticity on the daylight locus
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CCTToChromaticity(float temperatureK, out float x, out float y)
		{
			// This is the daylight-locus polynomial, with a separate coefficient set above 7000 K.
			// For example, 5000 K gives x ≈ 0.3457 and then y ≈ 0.3587.
			float t = temperatureK;
			if (t <= 7000f)
			{
				x = -4.6070e9f / (t * t * t) + 2.9678e6f / (t * t) + 0.09911e3f / t + 0.244063f;
			}
			else
			{
				x = -2.0064e9f / (t * t * t) + 1.9018e6f / (t * t) + 0.24748e3f / t + 0.237040f;
			}
			// y is derived from x alone, so any error in x carries straight into y.
			y = -3.000f * x * x + 2.870f * x - 0.275f;
		}
	}
}
