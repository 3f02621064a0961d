using System.Numerics;
using System.Runtime.CompilerServices;
using SkiaSharp;

namespace GarteLio.Calibration.Detection;

/// <summary>
/// A single candidate neutral patch in a scanned gray ramp strip.
/// </summary>
public readonly struct Patch
{
	/// <summary>Geometric center of the patch in raw image pixel space.</summary>
	public readonly SKPoint Center;

	// Linear-light RGB mean.
	public readonly Vector3 MeanLinearRgb;
	/// <summary>
	/// Both fields are readonly and set only here, so a Patch never changes after construction.
	/// </summary>
	public Patch(SKPoint center, Vector3 meanLinearRgb)
	{
		Center = center;
		MeanLinearRgb = meanLinearRgb;
	}
	public override string ToString() => $"Center = {Center}, MeanLinearRgb = {MeanLinearRgb}";
}
