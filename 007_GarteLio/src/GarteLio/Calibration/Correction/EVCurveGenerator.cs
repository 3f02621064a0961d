using System.Linq;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// EV-preserving curve generator for camera calibration
	/// This class provides methods to generate correction curves that maintain
	/// proportional relationships between values, crucial for EV steps
	/// </summary>
	public class EVCurveGenerator
	{
		/// <summary>
		/// These are readonly and are not assigned by any code shown here, so they hold the default
		/// value 0.
		/// </summary>
		private readonly float blackBuffer;
		private readonly float brightnessFactor;
		private readonly float whiteCompression;

		/// <summary>
		/// Generate a correction curve that preserves EV steps using a compression method
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] GenerateLinearCurveCompressWhites(float[] knownLinearValues, float[] targetLinearValues, int lutSize = 256)
		{
			// As GenerateLinearCurve, but above the brightest known value the curve runs straight
			// from that value's target to white, so that whites compress instead of clipping.
			float[] curve = GenerateLinearCurve(knownLinearValues, targetLinearValues, lutSize);
			int last = knownLinearValues.Length - 1;
			float knownTop = knownLinearValues[last], targetTop = targetLinearValues[last];
			for (int i = 0; i < lutSize; i++)
			{
				float input = i / (float)(lutSize - 1);
				if (input > knownTop && knownTop < 1)
					curve[i] = targetTop + (input - knownTop) * (1 - targetTop) / (1 - knownTop);
			}
			return curve;
		}


		/// <summary>
		/// Generate a correction curve that preserves EV steps using a multiplier-based approach
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] GenerateLinearCurve(float[] knownLinearValues, float[] targetLinearValues, int lutSize = 256)
		{
			// Each input is scaled by a multiplier, which keeps the ratios (the EV steps) between
			// values that share it.
			float[] multipliers = CalculateLinearMultipliers(knownLinearValues, targetLinearValues);
			var curve = new float[lutSize];
			for (int i = 0; i < lutSize; i++)
			{
				float input = i / (float)(lutSize - 1);
				curve[i] = System.Math.Min(1f, input * SmallestLinearMultiplier(knownLinearValues, targetLinearValues, multipliers, input));
			}
			return curve;
		}

		/// <summary>
		/// Calculate the linear multipliers between input and output values
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float[] CalculateLinearMultipliers(float[] inValues, float[] outValues)
		{
			// out / in; a zero input has no ratio and keeps its value (1).
			var multipliers = new float[inValues.Length];
			for (int i = 0; i < inValues.Length; i++)
				multipliers[i] = inValues[i] > 0 ? outValues[i] / inValues[i] : 1f;
			return multipliers;
		}

		/// <summary>
		/// Interpolate using the smallest available multiplier
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float SmallestLinearMultiplier(float[] inputValues, float[] outputValues, float[] multipliers, float input)
		{
			// Below the first known value its multiplier, above the last the last one; between
			// two known values the smaller of their multipliers.
			if (input <= inputValues[0])
				return multipliers[0];
			for (int i = 1; i < inputValues.Length; i++)
				if (input <= inputValues[i])
					return System.Math.Min(multipliers[i - 1], multipliers[i]);
			return multipliers[multipliers.Length - 1];
		}

		/// <summary>
		/// Generate a channel-specific EV-preserving curve
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] DontUse_GenerateChannelSpecificCurve(float[] knownLinearValues, float[] targetLinearValues, int channel, int lutSize = 256)
		{
			// The channel's samples, their dark end scaled on the baseline, joined by straight lines.
			return InterpolateToLut(knownLinearValues, ApplyBaselineScaling(knownLinearValues, targetLinearValues, blackBuffer, brightnessFactor), lutSize);
		}

		/// <summary>
		/// Apply baseline EV-preserving scaling for darker values
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float[] ApplyBaselineScaling(float[] knownValues, float[] targetValues, float blackBuffer, float brightnessFactor)
		{
			// Values within the black buffer take the multiplier of the first value above it, so the
			// dark end keeps its EV steps; every target is then brightened by the brightness factor.
			int firstAbove = System.Array.FindIndex(knownValues, value => value > blackBuffer);
			float baseline = firstAbove >= 0 ? targetValues[firstAbove] / knownValues[firstAbove] : 1f;
			var scaled = new float[targetValues.Length];
			for (int i = 0; i < scaled.Length; i++)
				scaled[i] = (knownValues[i] <= blackBuffer ? knownValues[i] * baseline : targetValues[i]) * (1 + brightnessFactor);
			return scaled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float[] InterpolateToLut(float[] knownValues, float[] targetValues, int lutSize)
		{
			// Straight lines between the known points, and from black (0, 0) to the first; past the
			// last point the last line carries on.
			var curve = new float[lutSize];
			for (int i = 0; i < lutSize; i++)
			{
				float input = i / (float)(lutSize - 1);
				int k = 0;
				while (k < knownValues.Length - 1 && input > knownValues[k])
					k++;
				float x0 = k == 0 ? 0 : knownValues[k - 1], y0 = k == 0 ? 0 : targetValues[k - 1];
				float x1 = knownValues[k], y1 = targetValues[k];
				curve[i] = x1 == x0 ? y1 : y0 + (input - x0) * (y1 - y0) / (x1 - x0);
			}
			return curve;
		}

		/// <summary>
		/// Initialize LUT to a neutral state
		/// Called by Sensor Profile Correction to create a new 'neutral' LUT object
		/// So the 'identity' can be kept right here in this class, and used for testing
		/// and the initialization
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] CreateNullCurve(float[] _1, float[] _2, int lutSize = 256)
		{
			var curve = new float[lutSize];
			for (int i = 0; i < lutSize; i++)
				curve[i] = i / (float)(lutSize - 1);
			return curve;
		}

		/// <summary>
		/// Simple linear curve generation (alternative approach)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateSimpleLinearCurve(float[] knownLinearValues, float[] targetLinearValues, int lutSize = 256)
		{
			return InterpolateToLut(knownLinearValues, targetLinearValues, lutSize);
		}

		/// <summary>
		/// Generate a robust curve that handles extreme outliers and preserves EV relationships
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateRobustCurve(float[] knownValues, float[] targetValues, int lutSize = 256, bool monotonic = false)
		{
			float[] multipliers = CalculateRobustLinearMultipliers(knownValues, targetValues);
			var curve = new float[lutSize];
			for (int i = 0; i < lutSize; i++)
			{
				float input = i / (float)(lutSize - 1);
				curve[i] = System.Math.Min(1f, input * RobustLinearMultiplier(knownValues, targetValues, multipliers, input));
				if (monotonic && i > 0 && curve[i] < curve[i - 1])
					curve[i] = curve[i - 1];
			}
			return curve;
		}

		/// <summary>
		/// Calculate robust linear multipliers that handle outliers better
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float[] CalculateRobustLinearMultipliers(float[] inValues, float[] outValues)
		{
			// A multiplier more than three median deviations from the median is an outlier and
			// takes the median instead.
			var multipliers = new float[inValues.Length];
			for (int i = 0; i < inValues.Length; i++)
				multipliers[i] = inValues[i] > 0 ? outValues[i] / inValues[i] : 1f;
			float median = Median(multipliers);
			float deviation = Median(multipliers.Select(m => System.Math.Abs(m - median)).ToArray());
			for (int i = 0; i < multipliers.Length; i++)
				if (System.Math.Abs(multipliers[i] - median) > 3 * deviation)
					multipliers[i] = median;
			return multipliers;
		}

		private static float Median(float[] values)
		{
			var sorted = values.OrderBy(v => v).ToArray();
			return sorted.Length % 2 == 1 ? sorted[sorted.Length / 2] : (sorted[sorted.Length / 2 - 1] + sorted[sorted.Length / 2]) / 2;
		}

		/// <summary>
		/// Robust interpolation that uses median of available multipliers
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float RobustLinearMultiplier(float[] inputValues, float[] outputValues, float[] multipliers, float input)
		{
			// The median multiplier of the (up to) three known values nearest the input.
			return Median(Enumerable.Range(0, inputValues.Length).OrderBy(i => System.Math.Abs(inputValues[i] - input)).Take(3).Select(i => multipliers[i]).ToArray());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateCubicSplineCorrectionCurve(
			float[] x, float[] y,
			int lutSize = 256,
			bool monotonic = false,
			bool clip = false)
		{
			// A cubic Hermite spline through the points (slopes from the neighbouring secants);
			// monotonic limits the slopes (Fritsch-Carlson) so that the curve never turns back.
			// Beyond the ends the end segments' lines carry on; clip keeps the result in 0..1.
			int n = x.Length;
			var secants = new float[n - 1];
			for (int k = 0; k < n - 1; k++)
				secants[k] = (y[k + 1] - y[k]) / (x[k + 1] - x[k]);
			var slopes = new float[n];
			slopes[0] = secants[0];
			slopes[n - 1] = secants[n - 2];
			for (int k = 1; k < n - 1; k++)
				slopes[k] = (secants[k - 1] + secants[k]) / 2;
			if (monotonic)
				for (int k = 0; k < n - 1; k++)
				{
					if (secants[k] == 0)
					{
						slopes[k] = slopes[k + 1] = 0;
						continue;
					}
					float a = slopes[k] / secants[k], b = slopes[k + 1] / secants[k];
					if (a < 0) slopes[k] = 0;
					if (b < 0) slopes[k + 1] = 0;
					float h = a * a + b * b;
					if (h > 9)
					{
						float t = 3 / (float)System.Math.Sqrt(h);
						slopes[k] = t * a * secants[k];
						slopes[k + 1] = t * b * secants[k];
					}
				}
			var curve = new float[lutSize];
			for (int i = 0; i < lutSize; i++)
			{
				float input = i / (float)(lutSize - 1);
				float value;
				if (input <= x[0])
					value = y[0] + (input - x[0]) * slopes[0];
				else if (input >= x[n - 1])
					value = y[n - 1] + (input - x[n - 1]) * slopes[n - 1];
				else
				{
					int k = 0;
					while (input > x[k + 1])
						k++;
					float width = x[k + 1] - x[k], t = (input - x[k]) / width;
					float t2 = t * t, t3 = t2 * t;
					value = (2 * t3 - 3 * t2 + 1) * y[k] + (t3 - 2 * t2 + t) * width * slopes[k] + (-2 * t3 + 3 * t2) * y[k + 1] + (t3 - t2) * width * slopes[k + 1];
				}
				curve[i] = clip ? System.Math.Min(1f, System.Math.Max(0f, value)) : value;
			}
			return curve;
		}

		/// <summary>
		/// This overload returns ushort entries rather than floats and takes no lutSize, so the
		/// table length is fixed by the method itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort[] GenerateCubicSplineCorrectionCurve12(
			float[] x, float[] y,
			bool monotonic = true)
		{
			// The linear (0..1) samples make a 4096-entry table of 12-bit values.
			float[] curve = GenerateCubicSplineCorrectionCurve(x, y, 4096, monotonic, true);
			return curve.Select(v => (ushort)System.Math.Round(v * 4095)).ToArray();
		}
		/// <summary>
		/// This ushort overload pairs inputSamples[i] with outputSamples[i], so both arrays need
		/// the same length and order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort[] GenerateCubicSplineCorrectionCurve12(
			ushort[] inputSamples, ushort[] outputSamples,
			bool monotonic = true)
		{
			return GenerateCubicSplineCorrectionCurve12(inputSamples.Select(v => v / 4095f).ToArray(), outputSamples.Select(v => v / 4095f).ToArray(), monotonic);
		}
	}
}
