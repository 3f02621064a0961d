using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using MathNet.Numerics;
using SkiaSharp;
using GarteLio.Calibration.Models;
using Vector2 = System.Numerics.Vector2;

namespace GarteLio.Calibration.Detection;

/// <summary>
/// Result of finding a gray ramp in a linear-light scanner image.
/// </summary>
public readonly struct NeutralPatchDetectionResult
{
	public readonly Patch[] Patches;

	public readonly Orientation Direction;
	public readonly float Confidence;

	/// <summary>
	/// The array is stored as passed, not copied; readonly fixes the reference, but its elements
	/// can still be changed.
	/// </summary>
	public NeutralPatchDetectionResult(Patch[] patches, Orientation dir, float confidence)
	{
		Patches = patches;
		Direction = dir;
		Confidence = confidence;
	}
}
