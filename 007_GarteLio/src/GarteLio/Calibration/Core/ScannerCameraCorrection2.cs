/*
 * Calibrates one camera. The raw image is collected block by block; once the final block arrives,
 * a pool task finds reference marks and bar counts, detects top and bottom calibration planes,
 * builds gain and lighting LUTs, locates the alignment dot and sets volatile completion flags that
 * other threads read. Once calibration has run, corrected-pixel, raw-coordinate and diagnostic
 * colour queries go through the shared distortion corrector `_correct`, which either constructor
 * builds from plane heights or from a stored linear transform. The resulting state can be written
 * back out as calibration and processing DTOs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Imaging;
using TelbeRo;
using TelbeRo.Reporting;
using ValtaVel;
using PelleVio;
using SkiaSharp;
using GarteLio.Calibration.Analysis;
using GarteLio.Calibration.Correction;
using GarteLio.Calibration.Detection;
using GarteLio.Calibration.ImageProcessing;
using GarteLio.Calibration.Models;
using GarteLio.Calibration.Utilities;
using GarteLio.Debugging;
using GarteLio.Debugging.DebugItemWriters;

namespace GarteLio.Calibration.Core
{
    public partial class ScannerCameraCorrection2 : IDisposable
    {
        #region Private data

        /// <summary>
        /// Holds the blocks as they are added. A full Reset swaps it for a fresh instance, and
        /// Dispose releases it.
        /// </summary>
        private BlockBasedImage2 _rawImage;
        private int _sensorHeight;
        private CalibrationPlane2 _topPlane;
        private CalibrationPlane2 _bottomPlane;
        /// <summary>
        /// Taken from the constructor argument or the DTO. It is handed to the distortion corrector
        /// and the point detector, and written into both DTO kinds.
        /// </summary>
        private uint _pixelScaleFactor;
        private float _xScale;
        private float _measuredBoardThickness;
        private float _measuredBoardThicknessPixelScale;
        private int _pixelScaleCenterIndex = -1;
        /// <summary>
        /// Every coordinate, pixel and LUT query is delegated to this corrector. It is built in a
        /// constructor from either the plane-height provider or the scanner-to-model matrix.
        /// </summary>
        private DistortionCorrector2 _correct;
        /// <summary>
        /// Created by the DTO constructor. ProcessImage uses it to build and apply LUTs or falloff,
        /// and GetLightingAnalysis reads from it.
        /// </summary>
        private LightingCorrector2 _lightingCorrector;
        private ColorBarDetector2 _topBarDetector;
        private ColorBarDetector2 _bottomBarDetector;
        /// <summary>
        /// These three fields are volatile because the background task writes them while callers on
        /// other threads read them.
        /// </summary>
        private volatile bool _calibrationComplete;
        private volatile bool _calibrationBackgroundThreadComplete;
        private volatile Exception _processingError;
        /// <summary>
        /// The background task signals this event if it becomes non-null within its five polls.
        /// </summary>
        private AutoResetEvent _calibrationCompleteEvent;
        private bool _disposed;
        private readonly int _cameraIndex;
        /// <summary>
        /// Set back to true whenever the scale, the calibration or a reset changes what the LUTs
        /// depend on.
        /// </summary>
        private bool _lutsNeedUpdating = true;
        private Task _backgroundProcessing;
        SimpleLogger _log;
        float _barIntervalCamera;
        float _focalLengthRatioCamera;
        float xScaleOriginal;
        float _barIntervalOriginalInCorrectedCoordinates;

        /// <summary>
        /// Gives the report bitmap height as _yRangeMax + 1 rows, so the maximum row is included.
        /// </summary>
        private float _yRangeMax;

        private bool _reportingCreated = false;
        EditableBitmap _reportImage;

        SensorProfileCorrection _sensorProfileCorrection;
        #endregion

        #region Public properties

        public int SensorHeight { get; set; }
        public MillimetersPerPixel PixelScale { get; }
        public CalibrationPlane2 TopPlane { get; private set; }
        public CalibrationPlane2 BottomPlane { get; private set; }

        public GarteLio.Calibration.Detection.NeutralPatchDetectionResult NeutralPatches { get; private set; }

        public SKColorF TopGrayAvg { get; }
        public SKColorF TopBlackAvg { get; }
        public SKColorF TopWhiteAvg { get; }

        public SKColorF TopUnifiedBlack { get; set; }

        public SKColorF TopUnifiedGray { get; set; }

        public SKColorF TopUnifiedWhite { get; set; }

        #endregion

        #region Used for Ttap Detection and other checks
        public AutoResetEvent CalibrationCompleteEvent { get; private set; }
        public Exception ProcessingError => _processingError;
        #endregion

        #region Public methods
        /// <summary>
        /// Stores a block at its index. A null block is still passed to SetBlock, then logged, and
        /// the call ends there. The final block starts background detection. Without deferral, the
        /// final block also builds corrected locations here, and every non-null block runs
        /// FindReferenceRuns.
        /// </summary>
        public void AddImageBlock(Image12 block, int blockIndex, bool isFinal = false, bool deferDetection = false)
        {
            _rawImage.SetBlock(block, blockIndex, isFinal);

            if (block == null)
            {
                _log.LogError("Empty image block passed to ScannerCameraCorrection. Block Index: " + blockIndex);
                return;
            }
            if (block != null && isFinal)
            {
                // With deferral, only the background pipeline starts, and corrected locations and
                // reference runs are not built here.
                if (deferDetection)
                {
                    _log.Log("Last block added to ScannerCameraCorrection");
                    PushBackCalibrationCompleteEvent();
                }
                else
                {
                    _log.Log("Running detection on last block, as it was set in AddImageBlock.");
                    PushBackCalibrationCompleteEvent();
                    // This runs on the caller's thread while the background task started just
                    // above is already running detection.
                    BuildCorrectedLocations();
                }

            }
            // Non-deferred calls run this after every non-null block, final or not.
            if (deferDetection == false)
                FindReferenceRuns();
        }
        /// <summary>
        /// Starts the same background pipeline as a final block would, but without building
        /// corrected locations or reference runs.
        /// </summary>
        internal void RunDetection()
        {
            PushBackCalibrationCompleteEvent();
        }
        /// <summary>
        /// Fire-and-forget: the task is not stored, and any exception is only logged. The finder
        /// steps and ProcessImage run one after another on a pool thread.
        /// </summary>
        private void PushBackCalibrationCompleteEvent()
        {
            Task.Run(() =>
            {
                try
                {
                    FindOpticalCenterReferences();
                    FindBarCounts();
                    ProcessImage();
                    // Polls at most five times, 100 ms apart, for the event to exist. If it is
                    // still null after about 500 ms, no signal is sent.
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(100);
                        if (_calibrationCompleteEvent != null)
                        {
                            _calibrationCompleteEvent.Set();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ProcessImage catches its own exceptions, so failures logged here come mainly
                    // from the two finder steps.
                    _log.LogError(ex);
                }
            });
        }
        /// <summary>
        /// Builds a fresh calibration from plane heights. The sensor pixel size comes from the
        /// native library as millimetres per pixel, and Z handling comes from a
        /// SurfacePlaneProvider2 spanning the two plane heights.
        /// </summary>
        internal ScannerCameraCorrection2(SimpleLogger log, int cameraIndex, float topPlaneZ, float bottomPlaneZ, uint pixelScaleFactor)
        {
            // This check comes first because the logger is used on the very next line.
            if (log == null) throw new ArgumentNullException(nameof(log));
            _log = log;
            _log.LogDebug("ScannerCameraCorrection2 run 0");
            float sensorPixelScaleXmm, sensorPixelScaleYmm;
            ClasslibCPP.Methods.GetSensorPixelScaleMM(out sensorPixelScaleXmm, out sensorPixelScaleYmm);
            PixelScale = new MillimetersPerPixel(sensorPixelScaleXmm, sensorPixelScaleYmm);

            _cameraIndex = cameraIndex;
            _pixelScaleFactor = pixelScaleFactor;
            _rawImage = new BlockBasedImage2(log, cameraIndex);
            var zProvider = new SurfacePlaneProvider2(topPlaneZ, bottomPlaneZ);
            _correct = new DistortionCorrector2(_log, zProvider, pixelScaleFactor);
            _log.SendInformationalMessage(3, "");
        }

        /// <summary>
        /// Rebuilds a camera from saved processing state and an optional sensor profile correction.
        /// </summary>
        internal ScannerCameraCorrection2(
            SimpleLogger log,
            GarteLio.Calibration.Models.DTO.ScannerCameraCorrectionProcessingDto processingDto,
            GarteLio.Calibration.Models.DTO.SensorProfileCorrectionDto sensorProfileCorrection)
        {
            _log = log;
            if (log == null) throw new ArgumentNullException(nameof(log));

            if (processingDto == null)
                throw new ArgumentNullException(nameof(processingDto));
            // When there is no target X scale, or its centre value is NaN, two NaNs are logged
            // instead of calling ToArray.
            var scalesNull = processingDto.TargetScaleX == null || double.IsNaN(processingDto.TargetScaleX.MillimetersAtCenterOfImage) ? new[] { double.NaN, double.NaN } : processingDto.TargetScaleX.ToArray();
            _log.Log($"TargetScaleX {string.Join(", ", scalesNull)}");
            _sensorProfileCorrection = SensorProfileCorrection.FromDto(sensorProfileCorrection);
            _log.Log($"Loading scanner point to model: {processingDto.ScannerPointToModel}");

            // The matrix is handed to the lighting corrector when HasMeaningfulMatrix accepts it;
            // otherwise the corrector gets null.
            _lightingCorrector = EnhancedLightingCorrector2.Create(
                LightingCorrector2.HasMeaningfulMatrix(processingDto.ScannerPointToModel)
                    ? processingDto.ScannerPointToModel
                    : null);

            _cameraIndex = processingDto.CameraIndex;
            _pixelScaleFactor = processingDto.PixelScaleFactor;
            _rawImage = new BlockBasedImage2(log, processingDto.CameraIndex);

            // The same test picks how distortion is modelled: from the stored matrix if it is
            // usable, otherwise from the DTO's plane heights, with an error logged.
            if (LightingCorrector2.HasMeaningfulMatrix(processingDto.ScannerPointToModel))
            {
                _correct = new DistortionCorrector2(_log, processingDto.ScannerPointToModel);
            }
            else
            {
                var zProvider = new SurfacePlaneProvider2(processingDto.TopPlaneZ, processingDto.BottomPlaneZ);
                _log.LogError("No linear transform matrix loaded. Faking input from planes.");
                _correct = new DistortionCorrector2(_log, zProvider, _pixelScaleFactor);
            }
        }

        /// <summary>
        /// Only clears the stored task reference; it does not signal or wait on any running work.
        /// </summary>
        public void Abort()
        {
            if (_backgroundProcessing != null)
            {
                _backgroundProcessing = null;
            }
        }

        /// <summary>
        /// This auto-property is separate from the `_calibrationComplete` field. ProcessImage reads
        /// the property at its start but writes only the field.
        /// </summary>
        public bool CalibrationComplete { get; set; }
        public bool ImageComplete => _rawImage.ImageComplete;
        public int ImageWidth => _rawImage.Width;
        public int ImageHeight => _rawImage.Height;
        public BlockBasedImage2 RawImage => _rawImage;
        public SKPoint AlignmentDot => _correct.AlignmentDot;
        public bool AlignmentDotFound => _correct.AlignmentDotFound;
        public SKPoint ReferenceDotForOrigin => _correct.ReferenceDotForOrigin;
        public bool LutsNeedUpdating { get; set; }
        public float XScale { get; set; }

        /// <summary>
        /// Full calibration pass: detect points and planes, apply final gain and LUTs, look for the
        /// alignment dot, then set the completion flags. Every exit, including an early return,
        /// goes through the finally block.
        /// </summary>
        private async void ProcessImage(uint pixelScalefactor)
        {
            _processingError = null;
            bool calibrationLoadedManually = CalibrationComplete;
            // The thread's priority is saved and restored in finally so that a reused pool thread
            // does not keep Normal priority.
            var priorPriority = Thread.CurrentThread.Priority;
            try
            {
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;

                _log.LogDebug("Starting CalibrationProcessing");

                ScannerPointDetector scannerPointDetector = new ScannerPointDetector(_log, this, _cameraIndex, xScaleOriginal, _pixelScaleFactor);
                if (scannerPointDetector.FindPoints())
                {
                    // Both FindPoints and FindCalibrationPlanes must succeed; otherwise control
                    // falls through to the error log below.
                    if (scannerPointDetector.FindCalibrationPlanes(out var topIGraphicsPlane, out var bottomIGraphicsPlane))
                    {
                        // A null plane ends processing with a message. The finally block still
                        // marks the background work done, while `_calibrationComplete` keeps its
                        // earlier value.
                        if (topIGraphicsPlane is null || bottomIGraphicsPlane is null)
                        {
                            _log.SendInformationalMessage(4, $"TopPlane = {topIGraphicsPlane} and _bottomPlane = {bottomIGraphicsPlane} for CameraIndex {_cameraIndex}", "");
                            return;
                        }
                        TopPlane = new CalibrationPlane2(topIGraphicsPlane);
                        BottomPlane = new CalibrationPlane2(bottomIGraphicsPlane);
                        // For pseudo-bars, the log line carries averages of the two planes, so
                        // board thickness Z values of 2.0 and 2.4 are reported as 2.2.
                        if (TopPlane.IsPseudoBar)
                        {
                            _log.SendInformationalMessage(
                                3,
                                string.Format(
                                    "{0}/{1} pseudo-bar bookend Z | topBarThickZmm: {2:F5} | top=top-of-threshold/peak+pixelsBelow, bottom=trailing peak+finalFallZ (avg imgs): {3:F3} | material Z: {4:F3}",
                                    "MM",
                                    "EMPTY_WINDOW",
                                    _correct.TopPlaneBoardThicknessZ,
                                    0.5f * (topIGraphicsPlane.BoardThicknessZ + bottomIGraphicsPlane.BoardThicknessZ),
                                    0.5f * (topIGraphicsPlane.PlaneZ + bottomIGraphicsPlane.PlaneZ)));
                        }

                        // ------------------ FINAL GAIN AND LUTS ------------------
                        ApplyPossibleFinalGain(out var correctedBarPoints);
                        // These stay null on the pseudo-bar path.
                        SKColorF[] topColors = null;
                        SKColorF[] bottomColors = null;
                        // The full LUT path needs real bars on both planes. It runs lighting
                        // analysis, extracts linear RGB LUTs, builds monotonic luminance LUTs
                        // using each plane's gamma interval and the analyzer's maximum input
                        // level, then applies them. Otherwise only lighting falloff is applied.
                        if (TopPlane.IsPseudoBar == false && BottomPlane.IsPseudoBar == false)
                        {
                            _log.Log("Apply lighting falloff to LUT");
                            var lightingAnalysis = _lightingCorrector.GenerateLightingAnalysis(correctedBarPoints, _log);
                            LinearGradient.ExtractLinearRGBLUTs(correctedBarPoints, _log, out topColors, out bottomColors);
                            _log.Log("Build and apply luminance LUT");
                            CameraLinearization CL = new CameraLinearization(_log.MyLogger, null);
                            CL.BuildMonotonicLuminanceLUTs(
                                topColors,
                                bottomColors,
                                new[] { _topPlane.GammaInterval, _bottomPlane.GammaInterval },
                                Analysis.LightingQualityAnalyzer.MaxInputLevel,
                                out var topCorrectionParams,
                                out var bottomCorrectionParams);
                            _lightingCorrector.ApplyCorrections(_log, topCorrectionParams, bottomCorrectionParams);
                        }
                        else
                        {
                            _lightingCorrector.ApplyLightingFalloff(_log, correctedBarPoints);
                        }
                        // ------------------ END FINAL GAIN AND LUTS ------------------

                        var approaching = CheckForApproachingEdge();

                        // Locate alignment dot (will return null if not found)
                        PointFLocator dotLocator = new PointFLocator();
                        // Arguments are passed as bottom thickness Z, top thickness Z, top
                        // TargetX, bottom TargetX, with the locator's larger search setting.
                        var dot = dotLocator.SearchForDot(this, bottomIGraphicsPlane.BoardThicknessZ,
                            topIGraphicsPlane.BoardThicknessZ, topIGraphicsPlane.TargetX, bottomIGraphicsPlane.TargetX,
                            dotLocator.BiggerSearch);
                        _log.Log("Dot search returned: " + (dot == null ? "null" : "not null"));
                        // If no dot is found, the corrector keeps whatever AlignmentDot it already
                        // had.
                        if (dot != null)
                        {
                            _log.Log("Setting dot: " + dot.Value.X + ", " + dot.Value.Y);
                            _correct.AlignmentDot = dot.Value;
                        }


                        // Complete calibration internal flag
                        _calibrationComplete = true;
                        _lutsNeedUpdating = true;
                        if (Assert.InDebugMode)
                        {
                            DebugLogger.WriteLine("CALIBRATION_COMPLETE");
                        }

                        return;
                    }
                }

                // Reached when point detection or plane detection fails.
                _log.LogError($"Could not find points with algorithm {scannerPointDetector.Method}");
                _calibrationComplete = false;

            }
            catch (Exception ex)
            {
                _log.LogError(ex);
                // Stored so that callers can read it through ProcessingError.
                _processingError = ex;
                _calibrationComplete = false;
            }
            finally
            {
                Thread.CurrentThread.Priority = priorPriority;
                // Set on every path, so it marks the end of the background pass, not its success.
                _calibrationBackgroundThreadComplete = true;
            }
        }
        /// <summary>
        /// Builds the corrector's corrected-location tables in parallel, in blocks of 256 rows.
        /// </summary>
        public void BuildCorrectedLocations()
        {
            Stopwatch s = Stopwatch.StartNew();
            _log.Log("Start BuildCorrectedLocations");
            int blockHeight = 256;
            int height = _rawImage.Height;
            // The sensor height is capped by both the configured sensor height and the column
            // length divided by the image width. For example, a 4096-value column with width 2
            // gives 2048, which a configured height of 1536 reduces to 1536.
            int sensorHeight = Math.Min(ClasslibCPP.Methods.SensorConfig.SensorHeight,_rawImage.GetColumn(_cameraIndex).Length / _rawImage.Width);
            _correct.BuildCorrectedLocationsParallel(blockHeight, height, sensorHeight);
            _log.Log("End BuildCorrectedLocations: " + s.Elapsed.TotalMilliseconds);
        }

        /// <summary>
        /// The state machine decides which diagnostic overlays are drawn. Nothing is drawn for None
        /// or when there is no raw image. Dimension sizings are drawn unless OnlyProcessed is set,
        /// uncorrected optical data when Raw or Final is set, and transform points every time.
        /// </summary>
        internal void CreateSizingImagesWithEffortTiming(EditableBitmap image)
        {
            var draw = GetDrawPointTransformFromState();
            if (draw == StateMachine2.DrawPointTransformType.None)
                return;

            if (_rawImage is null)
                return;

            Stopwatch s = Stopwatch.StartNew();
            if (!draw.HasFlag(StateMachine2.DrawPointTransformType.OnlyProcessed))
                DrawImageDimensionSizings(image, false);

            var drawRaw = draw.HasFlag(StateMachine2.DrawPointTransformType.Raw);
            var drawFinal = draw.HasFlag(StateMachine2.DrawPointTransformType.Final);
            if (drawRaw || drawFinal)
                DrawUncorrectedOpticalData(image, drawRaw, drawFinal);
            DrawPointTransformPoints(image, draw);
            _log.Log(
                $"Drawing optical diagnostics completed in {s.Elapsed.TotalMilliseconds:F0}ms for camera {_cameraIndex}");
        }
        #endregion

        #region Calibration distance between bars
        /// <summary>
        /// Needs both planes to be set. It updates XScale, pushes it to the corrector, marks the
        /// LUTs stale and records the board thickness.
        /// </summary>
        public void SetCorrectedDotInterval(float targetInterval)
        {
            if (TopPlane is null)
            {
                _log.LogError("Calibration planes are not set");
                return;
            }
            if (BottomPlane is null)
            {
                _log.LogError("Calibration planes are not set");
                return;
            }

            // Divides the target interval by the rounded pixel count ToPixelsRounded gives for 1
            // mm at the sensor X pixel size. A count of 10 with a target of 12 gives an XScale of
            // 1.2.
            XScale = (float)targetInterval / (float)ClasslibCPP.Methods.ToPixelsRounded(1f, PixelScale.XMillimeter);
            _correct.SetXScale(XScale);
            _lutsNeedUpdating = true;
            _log.LogLine("Scale set to " + XScale);

            // The absolute value makes plane order irrelevant: Z values of 3.5 and 1.5 give 2.0.
            _measuredBoardThickness = (float)Math.Abs(BottomPlane.PlaneZ - TopPlane.PlaneZ);
        }
        #endregion

        #region Calibration planes and neutral patch detection
        /// <summary>
        /// Stores the bar heights as gamma intervals, which ProcessImage passes to the luminance
        /// LUT build. It checks the private plane fields, not the TopPlane and BottomPlane
        /// properties.
        /// </summary>
        public void SetCalibrationPlanes(float topBarHeightMM, float bottomBarHeightMM)
        {
            if (_topPlane is null)
            {
                _log.LogError("Top plane not found");
                return;
            }

            if (_bottomPlane is null)
            {
                _log.LogError("Bottom plane not found");
                return;
            }

            _topPlane.GammaInterval = topBarHeightMM;
            _bottomPlane.GammaInterval = bottomBarHeightMM;
        }
        /// <summary>
        /// Converts a height in millimetres to the short tZ that the corrector's lookups take,
        /// through the logger's SimplifyType followed by a cast to short.
        /// </summary>
        private short ToCameraTz(float z)
        {
            return (short)_log.SimplifyType(z);
        }
        /// <summary>
        /// Maps a final coordinate at height z to the optically corrected sensor point, then
        /// inverts the optical correction to get the raw image coordinate.
        /// </summary>
        public SKPoint GetRawCoordinate(float finalX, float finalY, float z)
        {
            var sensorPoint = _correct.GetOpticalCorrectedPoint(finalX, finalY, ToCameraTz(z));
            var point = _correct.InvertOpticalCorrectedPoint(sensorPoint.X, sensorPoint.Y);
            return new SKPoint(point.X, point.Y);
        }
        #endregion
        public void GetCorrectedPixel(float finalX, float finalY, short tZ, out ushort r, out ushort g, out ushort b, out bool hasData)
        {
            _correct.GetLUTCorrectedPixel(finalX, finalY, tZ, out r, out g, out b, out hasData);
        }

        #region Pixel scale conformation between cameras
        /// <summary>
        /// Aligns the two cameras' pixel scales, but only when camera 1's calibration scale equals
        /// One. Without a source, camera 0 gets the ratio of the X scales (1.2 / 1.0 gives 1.2) and
        /// camera 1 gets unity; with a source, both get the source. Both `_xScale` fields then take
        /// camera 0's X millimetre value.
        /// </summary>
        public static void ConformPixelScales(ScannerCameraCorrection2 cam0, ScannerCameraCorrection2 cam1, MillimetersPerPixel xScaleSource)
        {
            var scale = cam0.XScale / cam1.XScale;
            XYZBase.FENDETODebug.OpenPair(cam0.RealPixelToCalibrationPixelScale.ToCalibrationPixels.ToXYZBase(), cam1.RealPixelToCalibrationPixelScale.ToCalibrationPixels.ToXYZBase());
            if (cam1.RealPixelToCalibrationPixelScale.ToCalibrationPixels.ToXYZBase() == XYZBase.FENDETODebug.One)
            {
                if (xScaleSource == null)
                {
                    cam0.RealPixelToCalibrationPixelScale = new PixelScale(scale, scale);
                    cam1.RealPixelToCalibrationPixelScale = new PixelScale(1f, 1f);
                }
                else
                {
                    cam0.RealPixelToCalibrationPixelScale = new PixelScale(xScaleSource, xScaleSource);
                    cam1.RealPixelToCalibrationPixelScale = new PixelScale(xScaleSource, xScaleSource);
                }
                cam0._xScale = cam0.RealPixelToCalibrationPixelScale.XMillimeter;
                cam1._xScale = cam0.RealPixelToCalibrationPixelScale.XMillimeter;
            }
        }
        #endregion

        #region Diagnostic helpers
        public float[][] GetDiagnosticLUT(int y, float z)
        {
            return _correct.GetDiagnosticLUT(ToCameraTz(z));
        }
        #endregion

        #region Raw color sampling from optical LUT mathematics (post gain / falloff correction)
        /// <summary>
        /// sampleSize is passed through unchanged; raw is the colour before the LUT and final is
        /// the colour after it.
        /// </summary>
        public void GetDiagnosticColors(float finalX, float finalY, float finalZ, out SKColorF raw, out SKColorF final,
            int sampleSize = 1)
        {
            _correct.GetLutColor(finalX, finalY, ToCameraTz(finalZ), out raw, out final, sampleSize);
        }
        /// <summary>
        /// Sums raw colours, without averaging, over `_sensorHeight` columns at row y. Each column
        /// is sampled at the top plane Z and then at the bottom plane Z, and a sample is added to
        /// each bar whose run at the detector position contains y.
        /// </summary>
        public void GetBarColors(float y, out SKColorF rawBlack, out SKColorF rawGray, out SKColorF rawWhite)
        {
            rawBlack = new SKColorF();
            rawGray = new SKColorF();
            rawWhite = new SKColorF();
            int width = _sensorHeight;
            for (int i = 0; i < width; i++)
            {
                SKColorF color;
                float z = _topPlane.PlaneZ;
                for (int v = 0; v < 2; v++)
                {
                    GetDiagnosticColors(i, y, z, out var raw, out var final);
                    // Uses the bottom detector's position unless it is exactly zero, in which case
                    // it falls back to the top detector's. The runs themselves come from the top
                    // detector.
                    float posX = _bottomBarDetector.PositionX;
                    if (posX == 0) posX = _topBarDetector.PositionX;

                    var posBlack = _topBarDetector.BlackRuns[(int)posX];
                    var posGray = _topBarDetector.GrayRuns[(int)posX];
                    var posWhite = _topBarDetector.WhiteRuns[(int)posX];
                    if (posBlack.Start <= y && posBlack.End >= y)
                    {
                        color = new SKColorF(raw.Red, raw.Green, raw.Blue, 255);
                        rawBlack = new SKColorF(rawBlack.Red + color.Red, rawBlack.Green + color.Green, rawBlack.Blue + color.Blue, rawBlack.Alpha + color.Alpha);
                    }

                    if (posGray.Start <= y && posGray.End >= y)
                    {
                        color = new SKColorF(raw.Red, raw.Green, raw.Blue, 0);
                        rawGray = new SKColorF(rawGray.Red + color.Red, rawGray.Green + color.Green, rawGray.Blue + color.Blue, rawGray.Alpha + color.Alpha);
                    }

                    if (posWhite.Start <= y && posWhite.End >= y)
                    {
                        color = new SKColorF(raw.Red, raw.Green, raw.Blue, 0);
                        rawWhite = new SKColorF(rawWhite.Red + color.Red, rawWhite.Green + color.Green, rawWhite.Blue + color.Blue, rawWhite.Alpha + color.Alpha);
                    }

                    // The second pass of the inner loop samples at the bottom plane height.
                    z = _bottomPlane.PlaneZ;
                }
            }
        }
        /// <summary>
        /// Averages bar colours instead of summing them. A positive limitRange keeps only indices
        /// in [center - limitRange, center + limitRange), where the centre defaults to width / 2;
        /// width 1000 with a limit of 50 keeps 450 to 549. Each channel is divided by 255 before it
        /// is summed.
        /// </summary>
        public void GetBarColorsAverage(out SKColorF rawBlack, out SKColorF rawGray, out SKColorF rawWhite, int limitRange = 0, int sampleCenter = -1)
        {
            rawBlack = new SKColorF();
            rawGray = new SKColorF();
            rawWhite = new SKColorF();
            int width = _sensorHeight;
            int black = 0;
            int gray = 0;
            int white = 0;
            int startY = 0;
            int endY = width;
            if (limitRange > 0)
            {
                int center = sampleCenter == -1 ? width / 2 : sampleCenter;
                startY = center - limitRange;
                endY = center + limitRange;
            }
            for (int i = 0; i < width; i++)
            {
                SKColorF color;

                float z = _topPlane.PlaneZ;
                for (int v = 0; v < 2; v++)
                {
                    GetDiagnosticColors(i, i, z, out var raw, out var final);
                    float posX = _bottomBarDetector.PositionX;
                    if (posX == 0) posX = _topBarDetector.PositionX;

                    var posBlack = _topBarDetector.BlackRuns[(int)posX];
                    var posGray = _topBarDetector.GrayRuns[(int)posX];
                    var posWhite = _topBarDetector.WhiteRuns[(int)posX];

                    bool isInRange = i >= startY && i < endY;
                    // Near-saturated samples are skipped, and only the red channel is tested
                    // against the white threshold.
                    bool isValid = raw.Red < 65535 - GarteLio.Calibration.Detection.Constants.ReliableSaturatedWhiteThreshold;
                    if (posBlack.Start <= i && posBlack.End >= i)
                    {
                        if (isInRange && isValid)
                        {
                            black++;
                            color = new SKColorF(raw.Red / 255, raw.Green / 255, raw.Blue / 255, 1);
                            rawBlack = new SKColorF(rawBlack.Red + color.Red, rawBlack.Green + color.Green, rawBlack.Blue + color.Blue, 1);
                        }
                    }

                    if (posGray.Start <= i && posGray.End >= i)
                    {
                        if (isInRange && isValid)
                        {
                            gray++;
                            color = new SKColorF(raw.Red / 255, raw.Green / 255, raw.Blue / 255, 1);
                            rawGray = new SKColorF(rawGray.Red + color.Red, rawGray.Green + color.Green, rawGray.Blue + color.Blue, 1);
                        }
                    }

                    if (posWhite.Start <= i && posWhite.End >= i)
                    {
                        if (isInRange && isValid)
                        {
                            white++;
                            color = new SKColorF(raw.Red / 255, raw.Green / 255, raw.Blue / 255, 1);
                            rawWhite = new SKColorF(rawWhite.Red + color.Red, rawWhite.Green + color.Green, rawWhite.Blue + color.Blue, 1);
                        }
                    }

                    z = _bottomPlane.PlaneZ;
                }
            }
            // Each bar is divided only when it has samples; a bar with none stays at the default
            // zero colour.
            if (black > 0)
                rawBlack = new SKColorF(rawBlack.Red / black, rawBlack.Green / black, rawBlack.Blue / black, 1);
            if (gray > 0)
                rawGray = new SKColorF(rawGray.Red / gray, rawGray.Green / gray, rawGray.Blue / gray, 1);
            if (white > 0)
                rawWhite = new SKColorF(rawWhite.Red / white, rawWhite.Green / white, rawWhite.Blue / white, 1);
        }
        /// <summary>
        /// Chooses the corrector's top or bottom plane and asks the lighting corrector for that
        /// plane's analysis.
        /// </summary>
        public LightingQualityAnalyzer.PlaneAnalysis GetLightingAnalysis(bool topPlane)
        {
            var point = topPlane ? _correct.TopPlane : _correct.BottomPlane;
            return _lightingCorrector.GetLightingAnalysis(point);
        }
        #endregion

        #region CalibrationData serialization
        /// <summary>
        /// Planes come from the corrector when it has them, otherwise from this instance, and the
        /// method throws if either is missing. The matrix is cloned so the DTO does not share the
        /// corrector's array. Top bars get index 1 and bottom bars index 2, and the processing DTO
        /// is nested inside.
        /// </summary>
        public GarteLio.Calibration.Models.DTO.CameraCorrectionCalibrationDto ToCalibrationDto()
        {
            var topPlane = _correct.TopPlane ?? TopPlane;
            var bottomPlane = _correct.BottomPlane ?? BottomPlane;
            if (topPlane == null || bottomPlane == null)
                throw new InvalidOperationException("Calibration planes are unavailable");

            return new GarteLio.Calibration.Models.DTO.CameraCorrectionCalibrationDto
            {
                CameraIndex = _cameraIndex,
                PixelScaleFactor = _pixelScaleFactor,
                XScale = XScale,
                SensorHeight = _sensorHeight,
                RawToCalibrationScaleX = _correct.RawToCalibrationScaleXx,
                RawToCalibrationScaleY = _correct.RawToCalibrationScaleYx,
                CalibrationToRawScale = _correct.CalibrationToRawScaleXx,
                ScannerPointToModel = LightingCorrector2.HasMeaningfulMatrix(_correct.LinearTransformMatrix)
                    ? (float[])_correct.LinearTransformMatrix.Clone()
                    : null,
                TopPlane = ToPlaneDto(topPlane),
                BottomPlane = ToPlaneDto(bottomPlane),
                TopColorBars = ToColorBarDto(topPlane, 1),
                BottomColorBars = ToColorBarDto(bottomPlane, 2),
                NeutralPatches = NeutralPatches == null ? null : CloneNeutralPatches(NeutralPatches),
                AlignmentDotPoint = _correct.AlignmentDot,
                SecondDetectionApproachingEdge = _correct.IsApproachingEdge,
                ProcessingInfo = GetProcessingDto(),
            };
        }

        /// <summary>
        /// Returns null when the detector or any of its three run lists is missing. Pseudo-bars get
        /// a centre sample scale of 75 instead of 50.
        /// </summary>
        private GarteLio.Calibration.Models.DTO.ColorBarSamplesDto ToColorBarDto(CalibrationPlane2 plane, int barIndex)
        {
            var detector = plane.ColorBars;
            if (detector == null || detector.BlackRuns == null || detector.GrayRuns == null || detector.WhiteRuns == null)
                return null;

            var dto = new GarteLio.Calibration.Models.DTO.ColorBarSamplesDto
            {
                BarIndex = barIndex,
                Black = detector.BlackRuns.ToArray(),
                Gray = detector.GrayRuns.ToArray(),
                White = detector.WhiteRuns.ToArray(),
                CenterSampleScale = plane.IsPseudoBar ? 75 : 50,
                IsPseudoBar = plane.IsPseudoBar,
            };
            return dto;
        }
        #endregion

        #region CalibrationData deserialization

        /// <summary>
        /// Captures what the DTO constructor needs in order to rebuild this camera. ToNullable
        /// receives the three target-scale values together with the scale's HasAnyInfo flag.
        /// </summary>
        public GarteLio.Calibration.Models.DTO.ScannerCameraCorrectionProcessingDto GetProcessingDto()
        {
            return new GarteLio.Calibration.Models.DTO.ScannerCameraCorrectionProcessingDto
            {
                CameraIndex = _cameraIndex,
                PixelScaleFactor = _pixelScaleFactor,
                XScale = XScale,
                TargetScaleX = ToNullable(
                    _correct.ScaleX.PosFirstCenterLast1Center2Last3.Item0,
                    _correct.ScaleX.PosFirstCenterLast1Center2Last3.Item1,
                    _correct.ScaleX.PosFirstCenterLast1Center2Last3.Item2,
                    _correct.ScaleX.HasAnyInfo),
                TargetScaleY = ToNullable(
                    _correct.ScaleY.PosFirstCenterLast1Center2Last3.Item0,
                    _correct.ScaleY.PosFirstCenterLast1Center2Last3.Item1,
                    _correct.ScaleY.PosFirstCenterLast1Center2Last3.Item2,
                    _correct.ScaleY.HasAnyInfo),
                SensorHeight = _sensorHeight,
                RawToCalibrationScaleX = _correct.RawToCalibrationScaleXx,
                RawToCalibrationScaleY = _correct.RawToCalibrationScaleYx,
                CalibrationToRawScale = _correct.CalibrationToRawScaleXx,
                ScannerPointToModel = LightingCorrector2.HasMeaningfulMatrix(_correct.LinearTransformMatrix) ? (float[])_correct.LinearTransformMatrix.Clone() : null
            };
        }

        /// <summary>
        /// With false this does nothing at all.
        /// </summary>
        public void Reset(bool resetCalibration)
        {
            if (resetCalibration)
            {
                // Only a full reset replaces the raw image with a fresh one; the corrector, built
                // only by the constructor, is kept for the next image and released in Dispose.
                _rawImage.Dispose();
                _rawImage = new BlockBasedImage2(_log, _cameraIndex);
                // Clearing the error and completion flag together with marking the LUTs stale lets
                // the next image run calibration from scratch.
                _processingError = null;
                _calibrationComplete = false;
                _lutsNeedUpdating = true;
            }
        }

        public SensorProfileCorrection SensorProfileCorrection => _sensorProfileCorrection;

        public void SetSensorProfileCorrection(SensorProfileCorrection correction)
        {
            _sensorProfileCorrection = correction;
        }

        /// <summary>
        /// Dispose(true) only sets the disposed flag; the image and the corrector are released
        /// afterwards, and the null-conditional calls skip whichever is missing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            _rawImage?.Dispose();
            _correct?.Dispose();
        }
        public bool Disposed => _disposed;
        #endregion

        #region Private methods
        private void ProcessImage()
        {
            ProcessImage(_pixelScaleFactor);
        }

        private void CreateReportingImage()
        {
            // Adding one to XMax and `_yRangeMax` makes both maxima valid pixel indices on the
            // white bitmap.
            _reportImage = EditableBitmap.New(_correct.XMax + 1, _yRangeMax + 1, System.Windows.Media.Brushes.White);
            _reportingCreated = true;
        }

        protected void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _disposed = true;
            }
        }
        #endregion
    }
}
