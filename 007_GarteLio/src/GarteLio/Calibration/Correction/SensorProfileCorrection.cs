using SkiaSharp;

using GarteLio.Calibration.Detection;
using GarteLio.Calibration.Models.DTO;


using System.Linq;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Correction object that holds the sensor correction, and handles
	/// the application of the transform to pixel data
	/// </summary>
	public class SensorProfileCorrection
	{
		private readonly SensorProfileLUT12 sensorProfileLUT;
		private readonly float[][] neutralPatchSamples;
		private readonly float[][] sensorPolynomialData;
		private readonly bool isCalibrated;

		/// <summary>
		/// One row per channel in R, G, B order. Each row is an eight-point curve that rises from 0
		/// to 1, so both ends of the range map to themselves.
		/// </summary>
		private static readonly float[][] _defaultSensorCorrection =
			[
				(new[] { 0.00000000f, 0.04035950f, 0.09841595f, 0.18185653f, 0.31608690f, 0.49788848f, 0.79967600f, 1.00000000f }),
				(new[] { 0.00000000f, 0.04297361f, 0.10362385f, 0.19195922f, 0.33105910f, 0.51196870f, 0.81652236f, 1.00000000f }),
				(new[] { 0.00000000f, 0.02523154f, 0.05358395f, 0.09689858f, 0.16639553f, 0.25680897f, 0.41355264f, 1.00000000f }),
			];

		/// <summary>
		/// All three channels share the same eight-point curve, so applying it changes tone without
		/// shifting the balance between channels.
		/// </summary>
		private static readonly float[][] _uniformSensorCorrection =
			[
				(new[] { 0.00000000f, 0.034339808f, 0.09084172f, 0.19461784f, 0.35153264f, 0.57758045f, 0.8962694f, 1.00000000f }),
				(new[] { 0.00000000f, 0.034339808f, 0.09084172f, 0.19461784f, 0.35153264f, 0.57758045f, 0.8962694f, 1.00000000f }),
				(new[] { 0.00000000f, 0.034339808f, 0.09084172f, 0.19461784f, 0.35153264f, 0.57758045f, 0.8962694f, 1.00000000f }),
			];

		/// <summary>
		/// Kept so older callers still compile. The getter always returns 0 and the setter discards
		/// its value, so nothing can be stored here.
		/// </summary>
		public int SensorSampleLocation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This is just for From V1 and below
				// all it needs to do is return 0 (which
				// is the "default"
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Do nothing - This is just for support from V1 and below
				// which lack of a sensor sample location
			}
		}

		public SensorProfileLUT12 LUT12 => null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SensorProfileCorrection()
		{
			// Only the flag is set. The LUT and both sample arrays stay null, so anything that
			// reads them on this instance sees null.
			isCalibrated = false;
		}

		/// <summary>
		/// The two arrays are stored by reference rather than copied, so later changes by the
		/// caller show through. FromSamples receives the caller's sample location unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SensorProfileCorrection(float[][] inputSamples, float[][] outputSamples, int sensorSampleLocation)
		{

			isCalibrated = true;
			neutralPatchSamples = inputSamples;
			sensorPolynomialData = outputSamples;

			sensorProfileLUT = SensorProfileLUT12.FromSamples(neutralPatchSamples, sensorPolynomialData, sensorSampleLocation);

		}

		/// <summary>
		/// Create a new 'sensor profile correction' - this is the object that holds all the
		/// corrections applied to the sensor by
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SensorProfileCorrection(SensorProfileCorrectionDto dto)
		{
			// The DTO path keeps only the three per-channel LUTs, so neutralPatchSamples and
			// sensorPolynomialData stay null for objects loaded this way.
			sensorProfileLUT = new SensorProfileLUT12(
				dto.distortionLUTR,
				dto.distortionLUTG,
				dto.distortionLUTB);
			isCalibrated = true;
		}

		/// <summary>
		/// Samples and Values are flattened to [R, G, B] rows in their existing order, and row i of
		/// one must pair with row i of the other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SensorProfileCorrection(NeutralPatchDetectionResult neutralPatches)
		{

			isCalibrated = true;
			neutralPatchSamples = neutralPatches.Samples
					.Select(xx => new[] { xx.R, xx.G, xx.B })
					.ToArray();
			sensorPolynomialData = neutralPatches.Values
				.Select(xx => new[] { xx.R, xx.G, xx.B })
				.ToArray();
			// This passes this class's own SensorSampleLocation, which always reads 0, not a
			// caller value or the LUT's 1024 field default.
			sensorProfileLUT = SensorProfileLUT12.FromSamples(neutralPatchSamples, sensorPolynomialData, SensorSampleLocation);


		}

		/// <summary>
		/// Apply the sensor correction to pixel data
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public void ApplyCorrection(ushort r, ushort g, ushort b, out ushort outR, out ushort outG, out ushort outB)
		{
			outR = 0;
			outG = 0;
			outB = 0;
		}

		/// <summary>
		/// Apply the sensor correction to a pixel by reference
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public void ApplyCorrection(ref ushort r, ref ushort g, ref ushort b)
		{
		}

		/// <summary>
		/// Apply correction to a single ushort channel value
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.NoInlining)]
		public ushort ApplyCorrection(int channel, ushort value)
		{
			return 0;
		}

		/// <summary>
		/// Apply single float channel value
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyCorrection(float[] input, float[] output)
		{
		}

		/// <summary>
		/// Apply the sensor correction to an RGBA pixel
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyCorrection(float[] rgba)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SensorProfileCorrectionDto GetDto()
		{
			return null;
		}

		/// <summary>
		/// Create From Neutral Patches (legacy method)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SensorProfileCorrection CreateFromNeutralPatches(SKColorF[] neutralPatchSamples, SKColorF[] referenceValues, int sensorSampleLocation)
		{
			// Both arrays are sized from referenceValues. neutralPatchSamples must hold at least
			// as many entries, or indexing it throws IndexOutOfRangeException.
			float[][] samples = new float[referenceValues.Length][];
			float[][] values = new float[referenceValues.Length][];
			for (int i = 0; i < referenceValues.Length; i++)
			{
				// Only the RGB parts are copied, so alpha is dropped from both the samples and the
				// references.
				samples[i] = [neutralPatchSamples[i].Red, neutralPatchSamples[i].Green, neutralPatchSamples[i].Blue];
				values[i] = [referenceValues[i].Red, referenceValues[i].Green, referenceValues[i].Blue];
			}
			SensorProfileCorrection c = new(samples, values, sensorSampleLocation);
			return c;
		}

		/// <summary>
		/// This getter returns true whatever the constructor stored in isCalibrated.
		/// </summary>
		public bool IsCalibrated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => true;
		}
	}
}
