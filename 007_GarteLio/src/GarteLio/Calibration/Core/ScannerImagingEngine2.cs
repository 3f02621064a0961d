using GarviZo;
using GarviZo.Base;
using GarviZo.Inspection;
using GarviZo.Unit;
using ValtaVel;
using PelleVio;
using Prism.Mvvm;
using SkiaSharp;
using GarteLio.Calibration.Analysis;
using GarteLio.Calibration.Correction;
using GarteLio.Calibration.ImageProcessing;
using GarteLio.Calibration.Inspection;
using GarteLio.Calibration.Input;
using GarteLio.Calibration.Input.Fixed;
using GarteLio.Calibration.Input.Variable;
using GarteLio.Calibration.Models;
using GarteLio.Calibration.Models.DTO;
using GarteLio.Calibration.Rendering;
using GarteLio.Calibration.Tools;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Imaging;

namespace GarteLio.Calibration.Core
{
    /// <summary>
    /// New implementation for ScannerImagingEngine majorly restructured for clarity and performance.
    /// Improvements
    ///  - Completed calibration can be saved and loaded for reuse later to avoid reprocessing
    ///  - Multi-threaded image processing
    ///  - Renamed parameters to be more descriptive (normalized denoted N, compensated denoted C)
    ///  - Each photostation can be compensated even when they have paris of bars at different heights (used to account for thicker slabs)
    ///  - Compensation is more precise due to using combined attributes of both bars for determining the effective values used to compensate different scan lines
    /// </summary>
    public class ScannerImagingEngine2 : BindableBase, IDisposable
    {
        /// <summary>
        /// Per-camera record of dot rectangle aspect ratios, with the rectangles that produced the
        /// smallest and largest aspect so outliers can be located in the image.
        /// </summary>
        public struct DotRectAspectStatsData
        {
            /// <summary>
            /// False means no rectangle has been tallied, so the min, max and rectangle fields
            /// carry no meaning.
            /// </summary>
            public bool HasData;
            public float MinAspect;
            public float MaxAspect;
            public Rectangle MinAspectRect;
            public Rectangle MaxAspectRect;
            /// <summary>
            /// Number of rectangles tallied; the min and max fields only describe a non-empty set
            /// when this is above zero.
            /// </summary>
            public int Count;

            public override string ToString()
            {
                return null;
            }
        }
        /// <summary>
        /// Corrector that applies the computed compensation to image blocks.
        /// </summary>
        private ScannerCorrector2 _corrector;                     // newly built helper
        private float _percent;                              // helper max‑diff %
        /// <summary>
        /// Physical spacing between calibration dots, used to turn dot pixel spacing into a
        /// millimetre per pixel scale.
        /// </summary>
        private Millimeter _calibrationDotDistance;

        // New approach represents running plane Z as pure physical plane height in millimeters
        private IZProvider _zProvider;

        /// <summary>
        /// Set through Reinitialize when the station delivers a single raw scan line instead of
        /// full blocks.
        /// </summary>
        private bool usingSingleRawScanLine;
        private bool _compensated;
        private bool _processingComplete;

        // Time the background image was used to initialize the overlay...
        private DateTime _backgroundImageTimestamp;


        /// <summary>
        /// Property to internally use _compensated and set DesiredCompensationValue when 'Completed' is true.
        /// This ensures that the DesiredCompensationValue is set only once when 'Completed' transitions to true.
        /// </summary>
        public bool CalibrationComplete
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public bool ProcessingComplete
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        public bool DeferCpuIntensiveOperations { get { return true; } set { } }

        public DateTime BackgroundImageTimestamp { get { return default(DateTime); } set { } }

        /// <summary>
        /// One validator per camera, in camera index order, so results line up with camera indices.
        /// </summary>
        private CalibrationValidator[] cameraValidators;
        private SimpleLogger _log;

        private CameraTopology _cameraTopology;
        public BlockBasedImage2 FinalBlockImage { get { return default(BlockBasedImage2); } }
        public SKBitmap WorkingImage { get { return default(SKBitmap); } }

        private bool _dataCollectionEnabled;

        private bool _loggingEnabled;

        public bool DotsDetected { get { return true; } }

        // Compensation‑in‑progress flag
        private bool _inCompensation;
        private bool _deferCpuIntensiveOperations;
        private string statusText;
        private MillimetersPerPixel _xScaleSource;

        // Background image persistence
        private FileHelper _backgroundFileHelper;  // Background image file access
        /// <summary>
        /// Background files are located by combining this segment with the photostation name.
        /// </summary>
        private string _calibrationPath;           // First segment of file path
        private string _photostationName;          // Second segment of file path

        private Task _processingTask;
        /// <summary>
        /// Indexed by camera, matching the cameraIndex used in TallyDotRectAspect.
        /// </summary>
        private DotRectAspectStatsData[] _dotRectAspectStats;
        private bool _disposed;

        public MillimetersPerPixel PixelScale { get { return default(MillimetersPerPixel); } }

        // The LocalOrigin property represents the origin point used by value chains for calculations. This provides a customizable 
        // reference point in the local coordinate system, allowing calculations to be performed relative to this origin rather 
        // than the default coordinate origin (0,0,0).
        public SKPoint LocalOrigin { get { return default(SKPoint); } set { } }

        internal SKColorF BottomValueChainColor { get { return new SKColorF(); } }
        internal SKColorF TopValueChainColor { get { return new SKColorF(); } }

        /// <summary>
        /// Builds an engine from explicit calibration geometry; the plane heights are physical Z
        /// values in millimetres.
        /// </summary>
        public ScannerImagingEngine2(SimpleLogger log,CameraTopology topology,Millimeter calibrationDotDistance,float topPlaneZ,float bottomPlaneZ,Millimeter forcedZ) { }
        /// <summary>
        /// Rebuilds an engine from a saved processing DTO together with the background file
        /// location, so stored calibration can be reused without reprocessing.
        /// </summary>
        public ScannerImagingEngine2(SimpleLogger log, ScannerImagingEngineProcessingDto processingDto, FileHelper fileHelper, string calibrationPath, string photostationName) { }


        /// <summary>
        /// Current operation being performed by scanner (used for UI display)
        /// </summary>
        public string ScannerOperationStatus { get { return default(string); } set { } }

        // Existing members
        public bool InCompensation { get { return true; } internal set { } }

        public MillimetersPerPixel XScaleSource
        {
            get { return default(MillimetersPerPixel); }
            set { }
        }// in ScannerImagingEngine public property

        /// <summary>
        /// Resets the engine for a new run with new plane heights and scale source.
        /// </summary>
        public void Reinitialize(bool singleScanLine,MillimetersPerPixel xScaleSource,float topPlaneZ,float bottomPlaneZ) { }
        /// <summary>
        /// Overrides the plane height provider with a single fixed Z.
        /// </summary>
        public void ForceZ(float z) { }

        /// <summary>
        /// Set the desired bar‑plane heights before calling ProcessCompensation().
        /// </summary>
        public void SetCalibrationPlanes(float topBarHeightMM,float bottomBarHeightMM) { }

        /// <summary>
        /// Call only after SetCalibrationPlanes, since compensation depends on the two bar plane
        /// heights.
        /// </summary>
        public async Task ProcessCompensation() { }
        public float PercentDone { get { return default(float); } }

        private bool ProcessingInProgress { get { return true; } }

        public async Task ProcessCameras() { }

        internal SKPoint ScanOrigin { get { return default(SKPoint); } private set { } }

        /// <summary>
        /// Blocks are keyed by camera and block index; isFinal marks the last block of that camera
        /// so processing of it can begin.
        /// </summary>
        public void AddImageBlock(int cameraIndex,int blockIndex,SKBitmap bitmap,bool isFinal) { }
        /// <summary>
        /// Overload for 12-bit image blocks; these pass through PrepareBlock and are returned
        /// through ReleaseBlock.
        /// </summary>
        public void AddImageBlock(int cameraIndex,int blockIndex,Imaging.Image12 block12,bool isFinal) { }

        private void ProcessImageBlock(int cameraIndex, bool isFinal) { }

        private static Imaging.Image12 PrepareBlock(Imaging.Image12 block) { return null; }

        private static void ReleaseBlock(Imaging.Image12 block) { }

        /// <summary>
        /// Gets the Z scan start offset in millimeters.
        /// </summary>
        public float ScanStartOffset { get { return default(float); } }

        /// <summary>
        /// Creates one validator for each camera in the topology.
        /// </summary>
        private void CreateCameraValidators() { }

        /// <summary>
        /// Asynchronously retrieves calibration validation results for all camera validators.
        /// </summary>
        /// <returns> An array of <see cref="ValidationResults"/> objects, one for each camera validator.</returns>
        public async Task<ValidationResults[]> GetCalibrationValidationResults() { return default(ValidationResults[]); }

        /// <summary>
        /// Configure background image storage location
        /// </summary>
        /// <param name="fileHelper">File helper instance</param>
        /// <param name="calibrationPath">First segment of file path</param>
        /// <param name="photostationName">Second segment of file path</param>
        public void SetBackgroundLocation(FileHelper fileHelper, string calibrationPath, string photostationName)
        {
        }

        /// <summary>
        /// Reads one background image per camera, with GetBackgroundFilename supplying the name for
        /// each camera index.
        /// </summary>
        private void LoadBackgroundImages() { }

        public void SaveBackground(){}

        public void CheckForBackgroundImages(){}

        private void ApplyBackgroundImages() { }

        public DotRectAspectStatsData[] DotRectAspectStats { get { return default(DotRectAspectStatsData[]); } }

        private SKBitmap _overlay;

        private string BackgroundFilename { get { return default(string); } }
        /// <summary>
        /// Gives the background file name for one camera index.
        /// </summary>
        private string GetBackgroundFilename(int index){ return default(string); }

        private SKBitmap LoadBackground(string filename){ return default(SKBitmap); }

        private void UpdateOverlay() { }


        /// <summary>
        /// Saves the scanner imaging engine to a DTO for database serialization.
        /// DATABASE ONLY - Not for production runtime.
        /// </summary>
        /// <returns>Serialized calibration data without runtime visual elements</returns>
        public ScannerImagingEngineCalibrationDto ToCalibrationDto()
        {
            // Holds only the calibration results, without runtime images or overlays.
            return new ScannerImagingEngineCalibrationDto();
        }

        /// <summary>
        /// Saves the scanner imaging engine to a DTO for database serialization.
        /// DATABASE ONLY - Not for production runtime.
        /// </summary>
        /// <returns>Serialized data for recreating the scanner imaging engine</returns>
        public ScannerImagingEngineProcessingDto ToProcessingDto()
        {
            // Holds what the DTO constructor needs to rebuild the engine.
            return new ScannerImagingEngineProcessingDto();
        }

        internal float[][] GetDataCollectionLine(int cameraIndex,float normalizedY) { return default(float[][]); }

        /// <summary>
        /// Maps a Y position in the final image back to raw sensor Y and reports which camera
        /// covers that position.
        /// </summary>
        public float GetRawY(float finalY,out int cameraIndex) { cameraIndex = default(int); return default(float); }

        public void GetDiagnosticColors (float finalX, float finalY, out System.Drawing.Color raw, out System.Drawing.Color final) { raw = default(System.Drawing.Color); final = default(System.Drawing.Color); }

        public void SetSensorCorrectionFromNeutralPatches(SKPoint[] nPatches)
        {
        }
        /// <summary>
        /// Averages over a sampleSize square around the point, giving raw and final channel values.
        /// </summary>
        public void GetDiagnosticColors(float finalX,float finalY,int sampleSize,out float[] raw,out float[] final){ raw = default(float[]); final = default(float[]); }
        public LightingQualityAnalyzer.PlaneAnalysis GetLightingAnalysis(int cameraIndex, bool topPlane){ return default(LightingQualityAnalyzer.PlaneAnalysis); }
        public void UpdateCalibrationBars(Imaging.EditableBitmap source){}
        public int[][] BuildMask(float extractionSensitivity){ return default(int[][]); }
        /// <summary>
        /// Exchanges the working and spare storage buffers so a new pass can write while the
        /// previous data stays readable.
        /// </summary>
        internal void SwapStorageBuffers(){}
        private void InitializeDotsForMask( ){}

        public SKBitmap OverlayImage { get { return default(SKBitmap); } set { } }

        /// <summary>
        /// Standard dispose pattern; disposing is true only when called from Dispose, when managed
        /// bitmaps may be released.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
        public void Dispose() { }

        private void ApplyNormalizationProfilesFromBackground()
        {
        }

        private void ResetCompensation() { }

        /// <summary>
        /// Continuation run once the compensation task ends; it receives that task so faults or
        /// cancellation can be inspected.
        /// </summary>
        private async Task AfterCompensationCompleteAsync(Task t) { }

        private async Task AfterCalibrationCompleteAsync() { }

        private void PerformImageCompensation()
        {

        }

        private void RenderOverlay() { }

        private void ProcessCamera(int cameraIndex) { }

        /// <summary>
        /// Updates the aspect statistics for one camera from the dot rectangles found in its image.
        /// </summary>
        private void TallyDotRectAspect(int cameraIndex,IList<Rectangle> rects)
        {

        }

        /// <summary>
        /// Draws the color bar run positions for one camera onto the overlay canvas in the given
        /// color.
        /// </summary>
        private static void DrawCorrectionBarMarks(SKCanvas canvas,
                                        int cameraIndex,
                                        ColorBarRun2[] bars,
                                        SKColor col)
        {

        }
    }
}
