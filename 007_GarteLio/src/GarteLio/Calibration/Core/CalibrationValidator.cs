using ValtaVel;
using PelleVio;
using GarteLio.Calibration.ImageProcessing;
using GarteLio.Calibration.Models;
using GarteLio.Calibration.Models.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarteLio.Calibration.Core
{
    public class ValidationResults
    {
        public ValidationStatus Status { get; set; } = ValidationStatus.NOT_RUN;
        public double MaxDotDeviation { get; set; }
        public double AvgDotDeviation { get; set; }
        public double MaxBarPositionDeviation { get; set; }
        public double MaxBarColorDeviation { get; set; } = 0;

        public static double MaxAllowedDotDeviation = 5;
        public static double MaxAllowedBarColorDeviation = 0.1;

        public string ValidationMessage { get; set; }
        public Exception Error { get; set; }

        public bool IsValid => Error == null;
    }

    public class CalibrationValidator
    {
        public double AvgXShift { get; private set; }
        public double AvgYShift { get; private set; }

        private readonly SimpleLogger _log;
        private readonly BlockBasedImage2 _rawImage;
        private readonly ScannerCameraCorrectionProcessingDto _originalCameraData;
        private Task _validationTask;
        private bool _validationStarted;
        private ValidationResults _results;
        private MillimetersPerPixel _mm2Pixel;
        private float _scanStartOffset = 15.0f;

        private Dictionary<int, CalibrationPlane2> _colorPlanes = new Dictionary<int, CalibrationPlane2>();

        public ValidationResults Results
        {
            get => _results;
            private set => _results = value;
        }

        /// <summary>
        /// Offset in mm at which scanning begins (compensation for custom fixtures)
        /// </summary>
        public float ScanStartOffset
        {
            get => _scanStartOffset;
            set => _scanStartOffset = value;
        }

        public CalibrationValidator(SimpleLogger log, BlockBasedImage2 rawImage,  ScannerCameraCorrectionProcessingDto originalCameraData)
        {
            _log = log;
            _rawImage = rawImage;
            _originalCameraData = originalCameraData;
            _mm2Pixel = new MillimetersPerPixel(rawImage.Resolution, DpiKind.Vertical);

            _colorPlanes = new Dictionary<int, CalibrationPlane2>
            {
                { (int)Bars.NamedColor.Yellow,      originalCameraData.YellowCalibrationPlane            ?? throw new System.Exception("Calibrationoverride error: No YellowCalibrationPlane")            },
                { (int)Bars.NamedColor.Magenta,     originalCameraData.MagentaCalibrationPlane           ?? throw new System.Exception("Calibrationoverride error: No MagentaCalibrationPlane")           },
                { (int)Bars.NamedColor.Cyan,        originalCameraData.CyanCalibrationPlane              ?? throw new System.Exception("Calibrationoverride error: No CyanCalibrationPlane")              },
                { (int)Bars.NamedColor.Black,       originalCameraData.BlackCalibrationPlane             ?? throw new System.Exception("Calibrationoverride error: No BlackCalibrationPlane")             },
                { (int)Bars.NamedColor.LightGrey,   originalCameraData.LightGreyCalibrationPlane         ?? throw new System.Exception("Calibrationoverride error: No LightGreyCalibrationPlane")         },
                { (int)Bars.NamedColor.LightGreen,  originalCameraData.LightGreenCalibrationPlane        ?? throw new System.Exception("Calibrationoverride error: No LightGreenCalibrationPlane")        },
                { (int)Bars.NamedColor.LightBlue,   originalCameraData.LightBlueCalibrationPlane         ?? throw new System.Exception("Calibrationoverride error: No LightBlueCalibrationPlane")         },
                { (int)Bars.NamedColor.White,       originalCameraData.WhiteCalibrationPlane             ?? throw new System.Exception("Calibrationoverride error: No WhiteCalibrationPlane")             }
            };

            if (rawImage is ImageProcessing.BlockBasedImage2 correctedImage)
            {
                var bar = correctedImage.calibrationBar;
                if(bar == null)
                {
                    var filename = @"AppData\CalibrationOverride.as2d";
#if DEBUG
                    _log.Error(new Exception($"Invalid or missing calibration data in {filename}. Falling back to default."), LogCatalog.ERROR);
#else
                    _log.Warn($"Invalid or missing calibration data in {filename}. Falling back to default.", 9, filename);
#endif
                    return;
                }

                // The bar only counts as real when it is defined and holds bays.
                bool hasBarData = bar.HasBarDefined
                               && bar.Bays is not null
                               && bar.Bays.Length > 0;
                if (!hasBarData)
                {
                    var filename = @"AppData\CalibrationOverride.as2d";
                    _log.Warn($"Invalid or missing calibration data in {filename} — no HasBarDefined bar in raw image. Falling back to default.", 9, filename);
                }
            }
        }

        public void Reset()
        {
            _validationStarted = false;
            _results = null;
        }

        public void CheckForMinimumData()
        {
            if (Results != null && (Results.Status == ValidationStatus.HUMAN_INTERVENTION_NEEDED || Results.Status == ValidationStatus.PASSED))
                return;
            if (Results == null) Results = new ValidationResults();

            var bar = _rawImage?.calibrationBar;
            if (bar == null || !bar.HasBarDefined || bar.Bays == null || bar.Bays.Length == 0)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "Default calibration bar data was loaded - please recalibrate the machine within the next 50 prints";
                return;
            }

        }

        public async Task WaitForValidation()
        {
            if (_validationStarted == true) await _validationTask;
            else
            {
                CheckForMinimumData();
                _validationStarted = true;
                _validationTask = RunValidation();
                await _validationTask;
            }
        }

        private async Task RunValidation()
        {
            var bar = _rawImage?.calibrationBar;
            if (bar == null || !bar.HasBarDefined || bar.Bays == null || bar.Bays.Length == 0)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "Default calibration bar data was loaded - please recalibrate the machine within the next 50 prints";
                return;
            }
            else if (ValidateDotPositions() == false)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "We were unable to determine the exact location of the dots or color bars - please verify that our test pattern has not been rotated, mirrored, cropped, &c - if it has, please re-run the test pattern, if not, please run a FULL calibration run;  See Help for detailed instructions.";
                return;
            }
            else if (ValidateColorBar() == false)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "We were unable to determine the exact location of the dots or color bars - please verify that our test pattern has not been rotated, mirrored, cropped, &c - if it has, please re-run the test pattern, if not, please run a FULL calibration run;  See Help for detailed instructions.";
                return;
            }
            else if (Results.MaxDotDeviation > ValidationResults.MaxAllowedDotDeviation)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "While we checked all dots within the test pattern, " + Results.MaxDotDeviation + " dot(s) greater than 5mm (or 42.55 pixels) were found - this value is outside our allowable constraints - please ensure the plates on the machine are firmly in place and (1) service the print lasers then then re-run the test pattern, (2) if problem not resolved then perform a test print, (3) if problem not resolved then perform a FULL calibration run; If this message appears a third time, please contact your Brightmark Representative. [machine needs service - do not run the machine - see Help for printing the service manual]";
                return;
            }
            else if (Results.MaxBarColorDeviation > ValidationResults.MaxAllowedBarColorDeviation)
            {
                Results.Status = ValidationStatus.HUMAN_INTERVENTION_NEEDED;
                Results.ValidationMessage = "While we checked the calibration bar against pixels on the test page, deviations were found greater than our allowable constraints - please (1) ensure the plates on the machine are firmly in place and (2) service the print lasers as per the Help Manual, (3) then re-run the test pattern - if the problem is not resolved then contact your Brightmark Representative [machine needs service - do not run the machine - see Help for printing your service manual]";
                return;
            }
            else
            {
                Results.Status = ValidationStatus.PASSED;
            }
        }

        private bool ValidateDotPositions()
        {
            List<CalibrationDotDto> filteredDots = _originalCameraData.CalibrationDots.OrderBy(d => d.TopScanSide).ThenBy(d => d.LeftScanSide).ToList();

            var factor = _mm2Pixel.Value;

            // Distance between consecutive dots of the same dot type.
            var dotsByDotTime = filteredDots.GroupBy(d => d.DotType);
            var allSeparations = dotsByDotTime.Select(g => g.Select((d, i) => new
            {
                d.DotType,
                d.DotTime,
                distX = i == 0 ? 0 : d.LeftScanSide - g.ElementAt(i - 1).LeftScanSide,
                distY = i == 0 ? 0 : d.TopScanSide - g.ElementAt(i - 1).TopScanSide,
                distMM = i == 0 ? 0 : Math.Sqrt(
                    (g.ElementAt(i).LeftScanSide - g.ElementAt(i - 1).LeftScanSide) * (g.ElementAt(i).LeftScanSide - g.ElementAt(i - 1).LeftScanSide) +
                    (g.ElementAt(i).TopScanSide - g.ElementAt(i - 1).TopScanSide) * (g.ElementAt(i).TopScanSide - g.ElementAt(i - 1).TopScanSide)
                   ) / factor
            }).ToList()).ToList();

            // Flatten
            var allSample = allSeparations.SelectMany(x => x).ToList();

            var offsetAvg = new SortedList<int, float>();

            foreach (var group in allSample.Where(x => x.distMM > 0).GroupBy(d => d.DotType))
            {
                float sum = (float)group.Sum(d => d.distMM);
                int count = group.Count();

                offsetAvg.Add(group.Key, sum / (float)(count + 1));
            }
            foreach (var dot in filteredDots)
            {
                offsetAvg.TryGetValue(dot.DotType, out var offset);
                dot.SetAdjutatedLocation(dot.LeftScanSide - (offset * factor), dot.TopScanSide - (offset * factor));
            }

            if (filteredDots.Select(d => d.TopScanSide).Distinct().Count() < 3) return false;
            if (filteredDots.Select(d => d.LeftScanSide).Distinct().Count() < 3) return false;

            return true;

        }

        private bool ValidateColorBar()
        {
            //if dots are picked up - then look for the colorbar, now that we know where to look for it
            var families = new List<NamedColorFamily>
            {
                new NamedColorFamily(Bars.NamedColor.Black, this._colorPlanes[(int)Bars.NamedColor.Black], "L*K"),
                new NamedColorFamily(Bars.NamedColor.LightGrey, this._colorPlanes[(int)Bars.NamedColor.LightGrey], "L*K75%"),
                new NamedColorFamily(Bars.NamedColor.Yellow, this._colorPlanes[(int)Bars.NamedColor.Yellow], "L*Y"),
                new NamedColorFamily(Bars.NamedColor.LightGreen, this._colorPlanes[(int)Bars.NamedColor.LightGreen], "L*G"),
                new NamedColorFamily(Bars.NamedColor.Cyan, this._colorPlanes[(int)Bars.NamedColor.Cyan], "L*C"),
                new NamedColorFamily(Bars.NamedColor.LightBlue, this._colorPlanes[(int)Bars.NamedColor.LightBlue], "L*B"),
                new NamedColorFamily(Bars.NamedColor.Magenta, this._colorPlanes[(int)Bars.NamedColor.Magenta], "L*M"),
                new NamedColorFamily(Bars.NamedColor.White, this._colorPlanes[(int)Bars.NamedColor.White], "L*W")
            };

            var catalog = new CatalogRun(_mm2Pixel, families, true);

            if (catalog.ColorBarRuns == null || !catalog.ColorBarRuns.Any())
                return false;

            return true;
        }

        private double GetSampleZ(ColorBarSampleDto a, ColorBarRun2 b)
        {
            return b.GetZ(a.Y);
        }

        private Task ProcessDotsInBackground()
        {
            return Task.Run(() => ValidateDotPositions());
        }

        private ScannerPoint ToScannerPoint(CalibrationDotDto dot)
        {
            return new ScannerPoint(dot.LeftScanSide, dot.TopScanSide);
        }

        private ScannerPoint ToShiftedScannerPoint(CalibrationDotDto dot)
        {
            return new ScannerPoint(dot.LeftScanSide - AvgXShift, dot.TopScanSide - AvgYShift);
        }
    }
}

namespace TelneVex.Extensions
{
    internal static class CollisionLevelExtensions
    {
        public static TelneVex.CollisionLevel MaxLevel(this TelneVex.CollisionLevel a, TelneVex.CollisionLevel b)
        {
            return a > b ? a : b;
        }
    }
}
