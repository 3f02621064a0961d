/*
 * Camera layouts: single, top-bottom, triple array or quad array.
 */
#pragma warning disable 1591

namespace GarteLio.Calibration.Models
{
    public enum CameraTopology
    {
        Single,
        TopBottom,
        TripleArray,
        QuadArray,
    }
}
