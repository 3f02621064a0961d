using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarteLio.Calibration.Detection;
using Imaging;
using Prism.Mvvm;

namespace Calibration.Models
{
    /// <summary>
    /// The calibration module's model: the camera image of the dot grid, the dots found in it, and
    /// the focus photos taken of the ortho and trim cameras. The page, the focus wizard and the
    /// results view share it.
    /// </summary>
    public class CalibrationModel : BindableBase
    {
        /// <summary>
        /// Focus photos are named by the time they were taken.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd_HH-mm-ss";

        private EditableBitmap image;
        private ScannerPointDetector detector;
        private bool isCalibrating;
        private string orthoCameraFocusPath;
        private string trimCameraFocusPath;

        public CalibrationSetting CalibrationSetting { get; } = new CalibrationSetting();

        /// <summary>
        /// The camera image of the dot grid. A new image drops the dots found in the last one.
        /// </summary>
        public EditableBitmap Image
        {
            get { return image; }
            set
            {
                if (SetProperty(ref image, value))
                    Detector = null;
            }
        }

        /// <summary>
        /// The detection run on the image, null until the grid has been calibrated.
        /// </summary>
        public ScannerPointDetector Detector
        {
            get { return detector; }
            private set
            {
                if (SetProperty(ref detector, value))
                    RaisePropertyChanged(nameof(HasGrid));
            }
        }

        public bool HasGrid => detector?.CalibrationDots?.Count > 0;

        /// <summary>
        /// The dots found as a correction grid: each point where the camera saw it, corrected onto
        /// the grid, one dot pitch apart. Null until the grid is found.
        /// </summary>
        public FenreLor.Grid CorrectionGrid
        {
            get
            {
                if (!HasGrid || detector.CalibrationDots.Count < 2)
                    return null;
                var dots = detector.CalibrationDots;
                var grid = new FenreLor.Grid { GridPixelSpacing = Pitch };
                foreach (var dot in dots)
                {
                    var point = new FenreLor.GridPoint(new GarviZo.BasicPoint(dot.DistortedLocation.X, dot.DistortedLocation.Y)) { correctedLocation = new GarviZo.BasicPoint(dot.CorrectedLocation.X, dot.CorrectedLocation.Y) };
                    point.CalculateDelta();
                    grid.AddPoint(point);
                }
                return grid;
            }
        }

        public bool IsCalibrating
        {
            get { return isCalibrating; }
            private set { SetProperty(ref isCalibrating, value); }
        }

        /// <summary>
        /// Finds the dot grid in the image and maps the dots onto the square grid.
        /// </summary>
        public async Task CalibrateAsync()
        {
            if (null == image || isCalibrating)
                return;
            IsCalibrating = true;
            var found = new ScannerPointDetector(null, 0, null, image, 1);
            await found.DetectAsync(0);
            Detector = found;
            IsCalibrating = false;
        }

        /// <summary>
        /// The dot pitch in pixels: the distance between the first two dots of the grid.
        /// </summary>
        private float Pitch => SkiaSharp.SKPoint.Distance(detector.CalibrationDots[1].CorrectedLocation, detector.CalibrationDots[0].CorrectedLocation);

        /// <summary>
        /// The scale of the grid: one dot pitch is the dot distance.
        /// </summary>
        public double MillimetresPerPixel(double dotDistanceMillimetres)
        {
            return dotDistanceMillimetres / Pitch;
        }

        public void ClearCalibration()
        {
            Detector = null;
        }

        public string OrthoCameraFocusPath
        {
            get { return orthoCameraFocusPath; }
            set
            {
                if (SetProperty(ref orthoCameraFocusPath, value))
                    RaisePropertyChanged(nameof(FocusPhotoPaths));
            }
        }

        public string TrimCameraFocusPath
        {
            get { return trimCameraFocusPath; }
            set
            {
                if (SetProperty(ref trimCameraFocusPath, value))
                    RaisePropertyChanged(nameof(FocusPhotoPaths));
            }
        }

        /// <summary>
        /// The focus photos taken, ortho camera first.
        /// </summary>
        public List<string> FocusPhotoPaths => new[] { orthoCameraFocusPath, trimCameraFocusPath }.Where(path => null != path).ToList();
    }

    /// <summary>
    /// Where the calibration keeps its photos: the calibration JPG folder setting, or the temporary
    /// folder while it is not set.
    /// </summary>
    public class CalibrationSetting
    {
        public string Folder => string.IsNullOrEmpty(Properties.Settings.Default.DirectoryCalibrationJPG) ? Path.GetTempPath() : Properties.Settings.Default.DirectoryCalibrationJPG;

        /// <summary>
        /// The focus photos of one camera type go to a folder of their own.
        /// </summary>
        public string GetFocusAppCentricDirectory(string cameraType)
        {
            return Path.Combine(Folder, "Focus", cameraType);
        }
    }
}
