using System.Diagnostics;
using System.Numerics;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SkiaSharp;

namespace GarteLio.Calibration.Models;

/// <summary>
/// Describes the relationship between a detected (distorted) raw scanner-space location
/// and the corresponding (corrected) location.
/// </summary>
[DebuggerDisplay("raw:{DistortedLocation} -> final:{CorrectedLocation} (delta:{Delta.X}, {Delta.Y})")]
public partial struct ScannerPoint
{
    /// <summary>
    /// Difference between <see cref="CorrectedLocation"/> and <see cref="DistortedLocation"/>,
    /// in raw-image (unscaled) pixels.
    /// </summary>
    [JsonIgnore]
    public Vector2 Delta
    {
        // Computed on each read, so it always matches the two locations; e.g. corrected (105, 98)
        // minus distorted (100, 100) gives (5, -2).
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => new(CorrectedLocation.X - DistortedLocation.X,
            CorrectedLocation.Y - DistortedLocation.Y);
    }

    /// <summary>
    /// Returns a copy with <see cref="CorrectedLocation"/> replaced.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ScannerPoint WithCorrected(SKPoint corrected)
    {
        // Struct copy via with, so the original point keeps its own CorrectedLocation.
        return this with { CorrectedLocation = corrected };
    }
}
