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
			return null;
		}


		/// <summary>
		/// Generate a correction curve that preserves EV steps using a multiplier-based approach
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] GenerateLinearCurve(float[] knownLinearValues, float[] targetLinearValues, int lutSize = 256)
		{
			return null;
		}

		/// <summary>
		/// Calculate the linear multipliers between input and output values
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float[] CalculateLinearMultipliers(float[] inValues, float[] outValues)
		{
			return null;
		}

		/// <summary>
		/// Interpolate using the smallest available multiplier
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float SmallestLinearMultiplier(float[] inputValues, float[] outputValues, float[] multipliers, float input)
		{
			return 0;
		}

		/// <summary>
		/// Generate a channel-specific EV-preserving curve
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float[] DontUse_GenerateChannelSpecificCurve(float[] knownLinearValues, float[] targetLinearValues, int channel, int lutSize = 256)
		{
			return null;
		}

		/// <summary>
		/// Apply baseline EV-preserving scaling for darker values
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float[] ApplyBaselineScaling(float[] knownValues, float[] targetValues, float blackBuffer, float brightnessFactor)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float[] InterpolateToLut(float[] knownValues, float[] targetValues, int lutSize)
		{
			return null;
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
			return null;
		}

		/// <summary>
		/// Simple linear curve generation (alternative approach)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateSimpleLinearCurve(float[] knownLinearValues, float[] targetLinearValues, int lutSize = 256)
		{
			return null;
		}

		/// <summary>
		/// Generate a robust curve that handles extreme outliers and preserves EV relationships
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateRobustCurve(float[] knownValues, float[] targetValues, int lutSize = 256, bool monotonic = false)
		{
			return null;
		}

		/// <summary>
		/// Calculate robust linear multipliers that handle outliers better
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float[] CalculateRobustLinearMultipliers(float[] inValues, float[] outValues)
		{
			return null;
		}

		/// <summary>
		/// Robust interpolation that uses median of available multipliers
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static float RobustLinearMultiplier(float[] inputValues, float[] outputValues, float[] multipliers, float input)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float[] GenerateCubicSplineCorrectionCurve(
			float[] x, float[] y,
			int lutSize = 256,
			bool monotonic = false,
			bool clip = false)
		{
			return null;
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
			return null;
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
			return null;
		}
	}
}
