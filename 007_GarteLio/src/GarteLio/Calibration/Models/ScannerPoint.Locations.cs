using SkiaSharp;

namespace GarteLio.Calibration.Models;

// The location half of ScannerPoint.
public partial struct ScannerPoint
{
    /// <summary>
    /// Location as detected in the raw (distorted) scanner image, in raw-image pixels.
    /// </summary>
    public SKPoint DistortedLocation { get; set; }

    /// <summary>
    /// The same point after correction.
    /// </summary>
    public SKPoint CorrectedLocation { get; set; }
}
