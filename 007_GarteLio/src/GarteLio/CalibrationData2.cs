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
        /// The camera image the calibration was made from; photos are checked against it.
        /// </summary>
        public class ReferenceSpec
        {
            public int Width { get; set; }

            public int Height { get; set; }

            public int BitDepth { get; set; }

            /// <summary>
            /// The shutter mode's name, as the photo's EXIF data gives it.
            /// </summary>
            public string ShutterMode { get; set; }

            public double AspectRatio => (double)Width / Height;

            public string DisplayAs()
            {
                return $"{Width} x {Height}, {BitDepth} bit, {ShutterMode}";
            }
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
            RefSpec = source.RefSpec;
            UID = source.UID;
        }

        public string Name { get; set; }

        /// <summary>
        /// Identifies the calibration; a copy keeps it.
        /// </summary>
        public System.Guid UID { get; set; } = System.Guid.NewGuid();

        public Stages Stage { get; set; }

        public ScannerSourceEnum Method { get; set; }

        public ReferenceSpec RefSpec { get; set; } = new ReferenceSpec();
    }
}
