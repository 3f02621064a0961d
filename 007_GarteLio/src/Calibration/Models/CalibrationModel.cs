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

        /// <summary>
        /// A grid has two dots at least: the first two give its pitch.
        /// </summary>
        public bool HasGrid => detector?.CalibrationDots?.Count > 1;

        /// <summary>
        /// The dots found as a correction grid: each point where the camera saw it, corrected onto
        /// the grid, one dot pitch apart, with the white of the card beside it (half a pitch
        /// across and down, between the dots) as read. Null until the grid is found.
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
                    var white = image.GetPixel(System.Math.Min(image.Width - 1, (int)(dot.DistortedLocation.X + Pitch / 2)), System.Math.Min(image.Height - 1, (int)(dot.DistortedLocation.Y + Pitch / 2)));
                    point.initialR = white.R;
                    point.initialG = white.G;
                    point.initialB = white.B;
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

        /// <summary>
        /// The white of each band of rows of the picture, per channel (0..1): the brightest tenth
        /// of its pixels, so the dots do not darken it.
        /// </summary>
        public float[,] BandWhites(int bands)
        {
            var whites = new float[bands, 3];
            int step = System.Math.Max(1, image.Width / 256);
            for (int band = 0; band < bands; band++)
            {
                var values = new List<float>[] { new List<float>(), new List<float>(), new List<float>() };
                for (int y = band * image.Height / bands; y < (band + 1) * image.Height / bands; y += step)
                    for (int x = 0; x < image.Width; x += step)
                    {
                        var colour = image.GetPixel(x, y);
                        values[0].Add(colour.R / 255f);
                        values[1].Add(colour.G / 255f);
                        values[2].Add(colour.B / 255f);
                    }
                for (int channel = 0; channel < 3; channel++)
                {
                    values[channel].Sort();
                    whites[band, channel] = values[channel].Count == 0 ? 0 : values[channel][values[channel].Count * 9 / 10];
                }
            }
            return whites;
        }

        /// <summary>
        /// The lighting tables of the picture: each band's curve (EV curve through its white and
        /// the brightest band's) brings its white up to the brightest band's, one table a band and
        /// channel.
        /// </summary>
        public GarteLio.Calibration.Correction.PlaneLightingLUTs12 LightingLUTs(int bands)
        {
            var whites = BandWhites(bands);
            var dense = new ushort[bands * 3][];
            for (int band = 0; band < bands; band++)
                for (int channel = 0; channel < 3; channel++)
                {
                    float brightest = Enumerable.Range(0, bands).Max(b => whites[b, channel]);
                    float[] curve = new GarteLio.Calibration.Correction.EVCurveGenerator().GenerateLinearCurve(new[] { whites[band, channel] }, new[] { brightest }, 4096);
                    dense[band * 3 + channel] = curve.Select(value => (ushort)System.Math.Round(value * 4095)).ToArray();
                }
            int segments = GarteLio.Calibration.Correction.IntegerLUTBuilder.DetermineOptimalSegmentCount(dense);
            var luts = new GarteLio.Calibration.Correction.PlaneLightingLUTs12(bands, segments, 0);
            for (int i = 0; i < dense.Length; i++)
                luts.SetRowChannelLUT(i / 3, i % 3, GarteLio.Calibration.Correction.IntegerLUTBuilder.Build(dense[i], segments));
            return luts;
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
