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
		public ushort[][] ChannelLUTs => null;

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
			// The getter always returns 0 and the setter ignores its value, so the field
			// initialised to 1024 is never read or written through this property.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => 0; 
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
        /// Initialize LUT from old chart format (for compatibility)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorProfileLUT12() 
        {
        }

        /// <summary>
        /// Initialize with existing LUT data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorProfileLUT12(ushort[] redLUT, ushort[] greenLUT, ushort[] blueLUT)
        {
        }

		/// <summary>
		/// Evaluate all values with the same LUT
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public ushort Evaluate(int channel, ushort input)
		{
			return 0;
		}

		/// <summary>
		/// Evaluate colors with multiple LUTs
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public void Evaluate(ushort r, ushort g, ushort b, out ushort outR, out ushort outG, out ushort outB)
		{
			outR = 0;
			outG = 0;
			outB = 0;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
        public void EvaluateInPlace(ref ushort r, ref ushort g, ref ushort b)
        {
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
			return null;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SensorProfileLUT12 CreateIdentity()
        {
            return null;
        }
	}
}
