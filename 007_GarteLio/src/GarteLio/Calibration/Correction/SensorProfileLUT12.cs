using System.Linq;
using System.Runtime.CompilerServices;
using GarteLio.Calibration.Models.DTO;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Lookup table for 12-bit color correction data
	/// </summary>
	public sealed class SensorProfileLUT12
	{
		// RGB channel LUTs
		private readonly ushort[][] _channelLUTs = null;

		/// <summary>
		/// Channel LUTs - accessible as RGB LUTs
		/// </summary>
		public ushort[][] ChannelLUTs => _channelLUTs;

		/// <summary>
		/// What is the sensors sample location (for +/- threshold modifier)
		/// </summary>
		/// <remarks>
		/// It is important that the SampleLocation is EXACTLY the same
		/// for both calibration session and playback pipelines
		/// so that they are being correctly and consistently threholded
		/// </remarks>
		private int sensorSampleLocation = 1024;

		/// <summary>
		/// Get / set the sensor sample location (saved in the Curve data)
		/// </summary>
		public int SensorSampleLocation 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => sensorSampleLocation; 
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { sensorSampleLocation = value; }
		}

		/// <summary>
        /// Initialize LUT from old chart format (for compatibility)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorProfileLUT12() 
            : this(IdentityTable(), IdentityTable(), IdentityTable())
        {
        }

        private static ushort[] IdentityTable()
        {
            return Enumerable.Range(0, 4096).Select(i => (ushort)i).ToArray();
        }

        /// <summary>
        /// Initialize with existing LUT data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorProfileLUT12(ushort[] redLUT, ushort[] greenLUT, ushort[] blueLUT)
        {
            _channelLUTs = new[] { redLUT, greenLUT, blueLUT };
        }

		/// <summary>
		/// Evaluate all values with the same LUT
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public ushort Evaluate(int channel, ushort input)
		{
			return _channelLUTs[channel][input > 4095 ? 4095 : input];
		}

		/// <summary>
		/// Evaluate colors with multiple LUTs
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public void Evaluate(ushort r, ushort g, ushort b, out ushort outR, out ushort outG, out ushort outB)
		{
			outR = Evaluate(0, r);
			outG = Evaluate(1, g);
			outB = Evaluate(2, b);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
        public void EvaluateInPlace(ref ushort r, ref ushort g, ref ushort b)
        {
			Evaluate(r, g, b, out r, out g, out b);
		}

		/// <summary>
		/// Create an LUT from inputs with 3 LUTs for each channel
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SensorProfileLUT12 FromSamples(
			float[][] inputSamples,
			float[][] outputSamples,
			int sensorSampleLocation)
		{
			// Each channel's samples (linear, 0..1) make a monotonic spline table of its own.
			return new SensorProfileLUT12(
				EVCurveGenerator.GenerateCubicSplineCorrectionCurve12(inputSamples[0], outputSamples[0]),
				EVCurveGenerator.GenerateCubicSplineCorrectionCurve12(inputSamples[1], outputSamples[1]),
				EVCurveGenerator.GenerateCubicSplineCorrectionCurve12(inputSamples[2], outputSamples[2]))
			{
				SensorSampleLocation = sensorSampleLocation
			};
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SensorProfileLUT12 CreateIdentity()
        {
            return new SensorProfileLUT12();
        }
	}
}
