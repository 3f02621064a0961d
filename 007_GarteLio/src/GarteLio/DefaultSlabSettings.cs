using GarviZo.Unit;

namespace GarteLio
{
    /// <summary>
    /// The settings a new calibration starts with.
    /// </summary>
    public static class DefaultSlabSettings
    {
        /// <summary>
        /// The first image transform of a calibration: each pixel scaled by the sensor pixel size given.
        /// </summary>
        public static System.Windows.Media.Matrix CalibrationInitialTransform(Millimeter pixelSize)
        {
            return new System.Windows.Media.Matrix(pixelSize.Value, 0, 0, pixelSize.Value, 0, 0);
        }
    }
}
