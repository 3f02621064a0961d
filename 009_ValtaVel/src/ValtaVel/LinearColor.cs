using System;
using System.Linq;
using System.Drawing;

namespace ValtaVel
{
	// Note that "linear" means "gamma 1" here, which might not sound like it makes sense. "gamma 1" == linear in some sense...
	// See http://en.wikipedia.org/wiki/SRGB
	public class LinearColor
	{
		private float r, g, b;

		// Return a linear value (gamma = 1) from a non-linear sRGB (gamme = 2.2) value expressed as an int where 0 <= c <= 255 (else clamp)
		public static float ConvertToLinear(float color)
		{
			return reverseSRGBEncode(Math.Min(Math.Max((color / 255), 0), 1)); 
		}

		// Return a linear value (gamma = 1) from a non-linear sRGB (gamme = 2.2) value expressed as an int where 0 <= c <= 255 (else clamp)
		public static float ConvertToLinear(int color)
		{
			return reverseSRGBEncode(Math.Min(Math.Max(((float)color / 255), 0), 1)); 
		}

		/// <summary>
		/// Encodes back to sRGB and scales to 0..255, clamping after rounding so values outside
		/// 0..1 still give a valid channel.
		/// </summary>
		public static int ConvertFromLinear(float color)
		{
			int c = Convert.ToInt32(SRGBEncode(color) * 255);
			return Math.Min(Math.Max(c, 0), 255);
		}

		/// <summary>
		/// Each channel is divided by 255 and passed through the setter, which decodes it once
		/// more.
		/// </summary>
		public LinearColor(System.Drawing.Color sRGB)
		{
			R = Convert.ToSingle(sRGB.R) / 255;
			G = Convert.ToSingle(sRGB.G) / 255;
			B = Convert.ToSingle(sRGB.B) / 255;
		}

		public static implicit operator LinearColor(Color sRGB)
		{
			return new LinearColor(sRGB);
		}

		public static implicit operator Color(LinearColor lc)
		{
			return Color.FromArgb(ConvertFromLinear(lc.R), ConvertFromLinear(lc.G), ConvertFromLinear(lc.B));
		}

		// MUST normalize to 0..1 for all color coordinates
		public float R
		{
			get { return r; }
			set { r = reverseSRGBEncode(Math.Max(0, Math.Min(value, 1))); }
		}

		public float G
		{
			get { return g; }
			set { g = reverseSRGBEncode(Math.Max(0, Math.Min(value, 1))); }
		}

		public float B
		{
			get { return b; }
			set { b = reverseSRGBEncode(Math.Max(0, Math.Min(value, 1))); }
		}

		// Assumes r < .0414482141299994 * 255
		private static float DecodeLinearSegment(float r)
		{
			return r / 12.92f;
		}

		// Assume r >= .0414482141299994 * 255
		private static float DecodeCurveSegment(float r)
		{
			return (float)Math.Pow((r + 0.055f) / (1 + 0.055f), 2.4f);
		}

		// Assume r < .0414482141299994
		private static float EncodeLinearSegment(float r)
		{
			return r * 12.92f;
		}

		private static float curveOffset = 0.055f;
		// Assume r >= .0414482141299994
		private static float EncodeCurveSegment(float r)
		{
			return (float)Math.Pow(r, 1 / 2.4) * (1 + curveOffset) - curveOffset;
		}

		/// <summary>
		/// Below 0.0031308 the sRGB curve is a straight line with slope 12.92; above it is the
		/// 1/2.4 power segment.
		/// </summary>
		private static float SRGBEncode(float value)
		{
			if (value < 0.0031308f)
				return EncodeLinearSegment(value);

			return EncodeCurveSegment(value);
		}

		// Return a linear value (gamma = 1) from a non-linear sRGB (gamme = 2.2) value
		private static float reverseSRGBEncode(float value)
		{
			// Switches from the linear to the power segment at 0.0402, e.g. 0.02 decodes to about
			// 0.00155.
			if (value < 0.0402f)
				return DecodeLinearSegment(value);

			return DecodeCurveSegment(value);
		}
	}
}
