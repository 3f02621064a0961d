using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GarviZo;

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

        /// <summary>
        /// When the calibration was made, as text.
        /// </summary>
        public string DateTimeString { get; set; }

        /// <summary>
        /// The camera's value at the gray target.
        /// </summary>
        public double ValueAtGrayTarget { get; set; }

        /// <summary>
        /// The spacing of the calibration grid.
        /// </summary>
        public double GridSize { get; set; }

        public ScannerSourceEnum Method { get; set; }

        public ReferenceSpec RefSpec { get; set; } = new ReferenceSpec();

        /// <summary>
        /// The kind of slab file this calibration is for; preconditioning files are cropped to the
        /// conditioning range unless IgnoreCropPhotoMask is set.
        /// </summary>
        public SlabFileType FileType { get; set; }

        public bool IgnoreCropPhotoMask { get; set; }

        /// <summary>
        /// The targets of the calibration, at their places in the photo.
        /// </summary>
        public List<CalibrationTarget> Targets { get; set; } = new List<CalibrationTarget>();

        public class CalibrationTarget
        {
            public PointF TargetLocation { get; set; }
        }

        /// <summary>
        /// Four corners of an area, as fractions of the image size.
        /// </summary>
        public class TargetArea
        {
            public BasicPoint TopLeft { get; set; } = new BasicPoint(0, 0);
            public BasicPoint TopRight { get; set; } = new BasicPoint(1, 0);
            public BasicPoint BottomRight { get; set; } = new BasicPoint(1, 1);
            public BasicPoint BottomLeft { get; set; } = new BasicPoint(0, 1);
        }

        /// <summary>
        /// The area kept around a slab on the conditioning stage; the whole image until set.
        /// </summary>
        public static TargetArea RangeOutsideSlabConditioningTarget { get; set; } = new TargetArea();

        /// <summary>
        /// Extra target points that can stand for the crop corners.
        /// </summary>
        public static List<BasicPointSerialized> AddTargetPoints { get; set; } = new List<BasicPointSerialized>();

        /// <summary>
        /// The four targets that set the scale, at their places in the photo.
        /// </summary>
        public static BasicPoint TopLeftScaleAdjustTarget { get; set; } = new BasicPoint();
        public static BasicPoint TopRightScaleAdjustTarget { get; set; } = new BasicPoint();
        public static BasicPoint BottomRightScaleAdjustTarget { get; set; } = new BasicPoint();
        public static BasicPoint BottomLeftScaleAdjustTarget { get; set; } = new BasicPoint();
    }
}
