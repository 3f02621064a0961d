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
        /// The quality of the calibration, each value with its rating: the luminance of the red,
        /// green, blue and gray targets, the smallest and largest grid line found each way (and
        /// the number of lines), and the smallest and largest distortion of each colour.
        /// </summary>
        public int RedLuminance { get; set; }
        public CalibrationComponentRating RedRating { get; set; }
        public int GreenLuminance { get; set; }
        public CalibrationComponentRating GreenRating { get; set; }
        public int BlueLuminance { get; set; }
        public CalibrationComponentRating BlueRating { get; set; }
        public int GrayLuminance { get; set; }
        public CalibrationComponentRating GrayRating { get; set; }
        public double VerticalGridLineMinimum { get; set; }
        public CalibrationComponentRating VerticalGridLineMinimumRating { get; set; }
        public double VerticalGridLineMaximum { get; set; }
        public CalibrationComponentRating VerticalGridLineMaximumRating { get; set; }
        public double HorizontalGridLineMinimum { get; set; }
        public CalibrationComponentRating HorizontalGridLineMinimumRating { get; set; }
        public double HorizontalGridLineMaximum { get; set; }
        public CalibrationComponentRating HorizontalGridLineMaximumRating { get; set; }
        public int VerticalGridLines { get; set; }
        public int HorizontalGridLines { get; set; }
        public Measurement RedDistortionMin { get; set; } = new Measurement();
        public CalibrationComponentRating RedDistortionMinRating { get; set; }
        public Measurement RedDistortionMax { get; set; } = new Measurement();
        public CalibrationComponentRating RedDistortionMaxRating { get; set; }
        public Measurement GreenDistortionMin { get; set; } = new Measurement();
        public CalibrationComponentRating GreenDistortionMinRating { get; set; }
        public Measurement GreenDistortionMax { get; set; } = new Measurement();
        public CalibrationComponentRating GreenDistortionMaxRating { get; set; }
        public Measurement BlueDistortionMin { get; set; } = new Measurement();
        public CalibrationComponentRating BlueDistortionMinRating { get; set; }
        public Measurement BlueDistortionMax { get; set; } = new Measurement();
        public CalibrationComponentRating BlueDistortionMaxRating { get; set; }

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
