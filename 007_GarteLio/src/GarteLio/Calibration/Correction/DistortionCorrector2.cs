using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;

using PelleVio;

using SkiaSharp;

using GarteLio.Calibration.Models;
using GarteLio.Calibration.Models.DTO;

namespace GarteLio.Calibration.Correction
{
	/// <summary>
	/// Simplified lens distortion correction using linear interpolation between Z-planes.
	/// Maps a final stitched pixel back to the raw sensor pixel to align a sheet pass with the +Z (top) dot structure.
	/// Assumptions:
	///  - Dot data shares identical Y ordering per column.
	///  - Y domain length equals dots.Count (point index may serve as proxy if strictly monotonic).
	///  - Columns (ScannerPoint.X) sorted ascending.
	/// </summary>
	public class DistortionCorrector2
	{
		/// <summary>
		/// This is the Z range covered when relativeHeight goes from 0 to 1, in the same units as
		/// zTop.
		/// </summary>
		private readonly float zDelta = 20f;
		private readonly Vector2[] linearColumns;
		private readonly PelleVio.SimpleLogger log;
		private readonly int rawHeightPixels;
		private float channelSpacing = float.NaN;

		private readonly float zTop;
		private readonly float scanX;
		private readonly float scanY;
		private readonly float linScaleX;
		private readonly float dotSpacing;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistortionCorrector2(
			PelleVio.SimpleLogger log,
			int sensorHeight,
			float topPlaneZ,
			float bottomPlaneZ,
			float opticalCenterX, float opticalCenterY,
			List<ScannerPoint> topDots,
			List<ScannerPoint> bottomDots,
			float xScale)
		{
			scanX = opticalCenterX;
			scanY = opticalCenterY;
			linScaleX = xScale;
			rawHeightPixels = sensorHeight;
			zTop = topPlaneZ;
			this.log = log;

			// linearColumns must be filled before AnalyzeColumns, because AnalyzeColumns reads it
			// for the spacing median. The DTO constructor keeps the same order.
			linearColumns = SnapshotColumns(topDots);
			// dotSpacing and linScaleX both come from xScale, so the scale in FinalToRaw is 1. It
			// becomes NaN only when xScale is 0.
			dotSpacing = xScale;
			AnalyzeColumns(topDots);

			log?.LogMessage($"DistortionCorrector2 initialized with {linearColumns.Length} columns, spacing {dotSpacing:F2}px/mm, channelSpacing {channelSpacing:F2}px, pixel domain {rawHeightPixels}px");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistortionCorrector2(DistortionProcessingDto dto)
		{
			// Backward compatible: copy columns array then run same analysis
			linearColumns = [.. dto.linearColumns.Select(xx => new Vector2(xx.X, xx.Y))];

			scanY = dto.scanY;
			scanX = dto.scanX;
			linScaleX = dto.linScaleX;
			rawHeightPixels = dto.sensorHeight;
			zTop = dto.TopPlaneZ;

			// With no logger, the DTO path writes no messages. The (short) casts below truncate
			// fractional column positions before the spacing analysis.
			this.log = null;
			// Build a light pseudo structure for AnalyzeColumns
			AnalyzeColumns(linearColumns.Select(xx => new ScannerPoint { X = (short)xx.X, Y = (short)xx.Y }).ToList());
			dotSpacing = linScaleX;

			log?.LogMessage($"[DistortionCorrector2] (DTO) columns {linearColumns.Length}, spacing {dotSpacing:F2}px/mm, channel spacing {channelSpacing:F2}px, pixel domain {rawHeightPixels}px");

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistortionProcessingDto ToDto() => null;

		/// <summary>
		/// Inverse transform: final stitched pixel -> raw pass pixel, using the given Z sample.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SKPoint FinalToRaw(float finalX, float finalY, short tZ)
		{
			// Z estimation
			short sampleZ = tZ;

			// rawHeightPixels cancels out between normY and drawnY, leaving drawnY = (finalY -
			// scanY) * scale * (zTop + relativeHeight * zDelta).
			float scale = linScaleX / dotSpacing;
			float normY = (finalY - scanY) * scale / rawHeightPixels;

			// tZ is taken as a fraction of 8192. For example, with tZ = 4096, relativeHeight is
			// 0.5; with zTop = 100 that gives a factor of 110, so finalY = scanY + 2 maps to raw Y
			// = scanY + 220.
			float relativeHeight = (float)sampleZ / 8192f;
			float linInv = 1 / (zTop + relativeHeight * zDelta);
			float drawnY = (normY / linInv * rawHeightPixels);

			// The X shift grows linearly with height. For example, channelSpacing 12 at
			// relativeHeight 0.5 moves X by 6 px. If no spacing candidate won, channelSpacing is
			// NaN and so is the result.
			float calcX = finalX - (relativeHeight * channelSpacing);

			return new SKPoint(calcX, drawnY + scanY);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Vector2[] SnapshotColumns(List<ScannerPoint> dots)
		{
			return [.. dots.SelectToArray(d => new Vector2(d.X, d.Y))];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AnalyzeColumns(List<ScannerPoint> dots)
		{
			// Compute median positive spacing
			List<float> deltas = [];
			// With fewer than two columns, deltas is empty and deltas[idx] throws
			// ArgumentOutOfRangeException.
			for (int i = 1; i < linearColumns.Length; i++)
			{
				float dx = linearColumns[i].X - linearColumns[i - 1].X;
				deltas.Add(dx);
			}
			deltas.Sort();
			// With an even count this takes the upper of the two middle values. For example, four
			// deltas select index 2.
			int idx = deltas.Count / 2;
			float value = deltas[idx];
			log?.LogMessage($"[DistortionCorrector2] (DTO) median dot spacing {value:F2}px/mm");

			// Evaluate candidate channel spacings at median * {0.5,1,1.5,2,3,4} and pick actual minimum RMSE
			float[] multipliers = [0.5f, 1f, 1.5f, 2f, 3f, 4f];
			// The strict < keeps the earliest multiplier on ties. If every candidate returns
			// float.MaxValue (fewer than 8 dots), nothing wins and channelSpacing stays NaN.
			float bestDiff = float.MaxValue;
			float bestSpacing = float.NaN;
			foreach (float m in multipliers)
			{
				float candSpacing = value * m;
				float diffV = EvaluateChannelSpacingDiff(dots, candSpacing);
				log?.LogMessage($"[DistortionCorrector2] Channel spacing candidate {candSpacing:F2}px (x{m}) diff={diffV:F3}px");
				if (diffV < bestDiff)
				{
					bestDiff = diffV;
					bestSpacing = candSpacing;
				}
			}
			channelSpacing = bestSpacing;
			log?.LogMessage($"[DistortionCorrector2] Best channel spacing {channelSpacing:F2}px (avg mid diff {bestDiff:F3}px)");
		}

		/// <summary>
		/// Evaluate alternative channel spacing hypotheses by measuring how close mid-dots lie to the midpoint
		/// of the averaged ±Z positions. Lower value => the hypothesized spacing better aligns the inserted column.
		/// </summary>
		/// <param name="dots">Ordered alternating list: [+Z0, -Z1, +Z2, -Z3, ..]</param>
		/// <param name="spacing">Candidate spacing in raw pixels.</param>
		/// <returns>Average absolute deviation (px) between expected mid position and actual (sampled) mid dot.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private float EvaluateChannelSpacingDiff(List<ScannerPoint> dots, float spacing)
		{
			// Require at least one full cycle (two columns per fourth column)
			if (dots == null || dots.Count < 8) return float.MaxValue;

			// The loop stops when i + 4 reaches Count. With 8 dots only i = 0 and i = 2 are
			// scored, giving two samples.
			float total = 0f;
			int count = 0;
			// Iterate in steps of 2: indices 0 (+Z), 2 (+Z), 4 (+Z) ...
			for (int i = 0; i + 4 < dots.Count; i += 2)
			{
				ScannerPoint t0 = dots[i];     // +Z col A
				ScannerPoint b1 = dots[i + 1]; // -Z col B
				ScannerPoint t2 = dots[i + 2]; // +Z col C
				ScannerPoint t4 = dots[i + 4]; // +Z col E

				// Expected mid column X = average of neighboring top positions (A, C)
				float expectedMidX = 0.5f * (t0.X + t2.X);

				// The actual X of column B (b1) is the comparison candidate.
				// Distance metric: for this candidate spacing, the distance between expectedMidX and suspected mid dot derived via applying channelSpacing.
				float predictedMidX = expectedMidX + spacing; // shift toward +X lens correction convention
				// The absolute error is used so that deviations on either side add up instead of
				// cancelling.
				float diff = System.Math.Abs(predictedMidX - b1.X);
				total += diff;
				count++;
			}

			// The count == 0 guard returns float.MaxValue so that an empty sample set never beats
			// a real candidate.
			return count == 0 ? float.MaxValue : total / count;
		}
	}
}
