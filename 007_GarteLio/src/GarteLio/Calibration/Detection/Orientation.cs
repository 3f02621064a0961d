/*
 * The two orientations: black to white, or white to black.
 */
#pragma warning disable 1591

namespace GarteLio.Calibration.Detection
{
    public enum Orientation { BlackToWhite, WhiteToBlack }
}
