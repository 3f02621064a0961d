using System.IO;

namespace GarteLio
{
    /// <summary>
    /// One camera calibration: its name, the stage it was made for and the source that took it.
    /// </summary>
    public class CalibrationData2
    {
        public enum Stages
        {
            Stage0
        }

        /// <summary>
        /// Quality of one measured component of a calibration.
        /// </summary>
        public enum CalibrationComponentRating
        {
            Excellent,
            Red
        }

        public enum ScannerSourceEnum
        {
            TopCamera
        }

        /// <summary>
        /// A calibration named after its file; a null file gives an unnamed calibration.
        /// </summary>
        public CalibrationData2(string calibrationFile, Stages stage)
        {
            Name = calibrationFile == null ? "" : Path.GetFileNameWithoutExtension(calibrationFile);
            Stage = stage;
        }

        public CalibrationData2(CalibrationData2 source)
        {
            Name = source.Name;
            Stage = source.Stage;
            Method = source.Method;
        }

        public string Name { get; set; }

        public Stages Stage { get; set; }

        public ScannerSourceEnum Method { get; set; }
    }
}
