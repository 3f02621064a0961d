using System.IO;

namespace GarteLio
{
    /// <summary>
    /// A calibration set in its older form: one calibration with the depth it was taken at, the
    /// camera type, and the noise and pixel-area thresholds read from its image.
    /// </summary>
    public class CalibrationSetOld : CalibrationData2
    {
        public CalibrationSetOld() : base(null, Stages.Stage0)
        {
        }

        public double DepthInches { get; set; }

        public string CameraType { get; set; }

        /// <summary>
        /// Zero or less when none was stored.
        /// </summary>
        public double NoiseThresholdValue { get; set; }

        /// <summary>
        /// Zero or less when none was stored.
        /// </summary>
        public double PixelAreaThresholdValue { get; set; }

        /// <summary>
        /// The file of this calibration, named after it, in the given calibration folder, which is
        /// also returned as the containing folder.
        /// </summary>
        public string GetCalibrationFile(string calibrationFolder, out string containingFolder)
        {
            containingFolder = calibrationFolder;
            return Path.Combine(calibrationFolder, Name);
        }
    }
}
