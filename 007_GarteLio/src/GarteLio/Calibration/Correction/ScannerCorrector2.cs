using System;
using GarteLio.Calibration.Core;
using GarteLio.Calibration.Models;
using GarteLio.Calibration.Models.DTO;
using GarteLio.Calibration.Analysis;
using SkiaSharp;
using ValtaVel;
using PelleVio;
using System.Collections.Concurrent;
using CoreGeometry = ValtaVel.Geometry;
using GarteLio.Calibration.Rendering;
using System.IO;
using Imaging;
using static GarteLio.Calibration.Core.ScannerCalibration2;
using System.Windows.Media.Media3D;
using GarteLio.Calibration.ImageProcessing;
using System.Collections.Generic;

namespace GarteLio.Calibration.Correction;

/// <summary>
/// Orchestrates per-camera corrections and stitches them into the final image using strip LUts.
/// </summary>
public class ScannerCorrector2 : IDisposable
{
  /// <summary>
  /// Edge length in pixels of the square tiles; ChannelTileBuffer also uses it to size its working
  /// images.
  /// </summary>
  const int TILE_SIZE = 32;
  private int maxWorkers;
  private Dictionary<int, ChannelTileBuffer> channelBuffers;
  /// <summary>
  /// Per-channel tile state: a pair of TILE_SIZE square working images plus one dirty flag per
  /// tile. The getters and setters hand out and store the arrays themselves rather than copies, so
  /// any change a caller makes goes straight into this buffer's state.
  /// </summary>
  class ChannelTileBuffer
  {
    public Image12[] GetBuffers()
    { return buffer; }
    /// <summary>
    /// Stores the array reference as given; the caller must keep supplying two images of TILE_SIZE
    /// if the tile logic relies on that size.
    /// </summary>
    public void SetBuffers(Image12[] value)
    { buffer = value; }
    private Image12[] buffer;
    public bool[] GetTileDirtyStates()
    { return tileDirtyStates; }
    /// <summary>
    /// Replaces the flag array outright; its length then sets how many tiles IsComplete checks.
    /// </summary>
    public void SetTileDirtyStates(bool[] value)
    { tileDirtyStates = value; }
    public int GetChannel()
    { return channel; }
    public void SetChannel(int value)
    { channel = value; }
    private bool[] tileDirtyStates;
    private int channel;
    public bool GetIsDirty()
    { return isDirty; }
    public void SetIsDirty(bool value)
    { isDirty = value; }
    /// <summary>
    /// Starts dirty so a newly created buffer is treated as needing output before it can count as
    /// complete.
    /// </summary>
    private bool isDirty = true;
    public ChannelTileBuffer(int tileCount, int channel)
    {
      tileDirtyStates = new bool[tileCount];
      // Exactly two working images of 32 x 32 pixels, whatever the tile count; the tile count
      // sizes only the flag array.
      buffer = new Image12[2];
      buffer[0] = new Image12(TILE_SIZE, TILE_SIZE);
      buffer[1] = new Image12(TILE_SIZE, TILE_SIZE);
      this.channel = channel;
      // Every tile starts dirty, so the first flush covers the whole channel rather than only
      // tiles touched later.
      for (int i = 0; i < tileDirtyStates.Length; i++)
        tileDirtyStates[i] = true;
    }
    /// <summary>
    /// Complete only when the buffer-wide flag is cleared and no tile flag remains set. Both start
    /// dirty, so a fresh buffer never reports complete until every tile and the buffer itself have
    /// been cleared. With a tile count of zero the check rests on isDirty alone.
    /// </summary>
    public bool IsComplete()
    { return !isDirty && !Array.Exists(tileDirtyStates, static h => h); }
  }
  private int _preferredTileSize;
  private int _rowCounter;

  public readonly ScannerCameraCorrection2[] cameras;
  private float[] _columnShifts;
  private float[] _columnBaseOffsets;
  private float[][] _cameraLuts;
  private float[] _topPlaneLut;
  private float[] _bottomPlaneLut;
  private GarteLio.Calibration.Core.IZProvider _zProvider;
  private MillimetersPerPixel _pixelScale;
  private SimpleLogger _log;
  private bool _isCalibrated;
  private ColorGrading _colorGrading;
  private float _scanStartOffset;
  private SKColorFAccumulator _colorAccumulator;
  private readonly object _syncRoot = new object();
  private EditableBitmap _workingBitmap;
  private SensorProfileCorrection _sensorCorrection;
  private float _yOffset;
  private BitImage[] _masks;
  /// <summary>
  /// Static, so the flag is shared across every corrector instance in the process rather than kept
  /// per scan.
  /// </summary>
  private static bool _shiftedImagesSaved = false;
  /// <summary>
  /// Neutral patch levels in linear light, in ascending order. The ends are exact black (0) and
  /// white (1), and the six steps between come from 8-bit sRGB values run through the converter.
  /// The array is static and writable, so every instance shares it and a change made through one
  /// instance is seen by all.
  /// </summary>
  private static float[] _neutralPatchLevels = new float[]
  {
    0f,
    ColorSpaceConverter.SRGBToLinear(52u),
    ColorSpaceConverter.SRGBToLinear(85u),
    ColorSpaceConverter.SRGBToLinear(122u),
    ColorSpaceConverter.SRGBToLinear(160u),
    ColorSpaceConverter.SRGBToLinear(200u),
    ColorSpaceConverter.SRGBToLinear(243u),
    1f
  };

  public GarteLio.Calibration.Core.IZProvider? ZProvider { get; set; }

  private float ToLinear(short value)
  { return 0; }

  public int RawImageHeight
  {
    get;
  }
  public int RawImageWidth
  {
    get;
  }

  public BlockBasedImage2 FinalImage { get; private set; }
  public MillimetersPerPixel PixelScale { get; }
  public bool DeferCalibrationDetection { get; set; }
  /// <summary>
  /// Initialised to true and has no setter, so nothing outside the initialiser can change it.
  /// </summary>
  public bool DotsDetected { get; } = true;

  public ScannerCorrector2(SimpleLogger log, GarteLio.Calibration.Core.IZProvider? zProvider, MillimetersPerPixel xScaleSource, CameraTopology topology, float topPlaneZ, float bottomPlaneZ, float blendWidth = 50f)
  {
  }
  public ScannerCorrector2(SimpleLogger log, GarteLio.Calibration.Core.IZProvider? zProvider, ScannerCorrectorProcessingDto processingDto)
  {
  }
  /// <summary>
  /// Readonly, so the plane heights can only be assigned in a constructor; anything that must
  /// update them later has to use other state.
  /// </summary>
  private readonly float _topPlaneZ;
  private readonly float _bottomPlaneZ;
  private BlockBasedImage2 _workingImage;

  private static int GetCameraCount(CameraTopology topology)
  { return 0; }

  public void ResetScan(bool resetCalibration)
  {
  }
  public bool InitializeCorrection()
  { return true; }

  private void PrepareBuffers()
  {
  }

  private void ResetState()
  {
  }

  #region 5. CALIBRATION ORCHESTRATION

  private void StartCalibration()
  {
  }

  private void RunCalibration()
  {
  }

  /// <summary>
  /// Blocks the calling thread until the background calibration (including LUT generation) is complete.
  /// </summary>
  public void WaitForCalibrationCompletion()
  {
  }

  private SKPoint MapSourcePoint(int y, float baseOffset, float shift)
  { return default; }

  private float _percentDone;
  public float PercentDone
  {
    get;
    set;
  }

  #endregion

  #region 6. PROCESSING PIPELINE

  /// <summary>
  /// Interpolates and caches the horizontal shift and camera index for every destination X pixel.
  /// Calculates the Base Offset for Pixel 0 by examining the straight/straight correspondence
  /// in the inter-camera overlap, mapping 1:1 linearly to that anchor.
  /// This is O(Width) and completely decoupled from the Slab Thickness.
  /// </summary>
  private void BuildColumnShiftCache()
  {
  }

  public float ScanStartOffset
  { get; }

  private void ComputeScanStartOffset()
  {
  }

  public void ProcessImage(bool startOffsetCompensation)
  {
  }

  /// <summary>
  /// Gets the horizontal shift and camera index for a specific destination X pixel.
  /// </summary>
  /// <param name="finalX">The destination X coordinate (0 to Width).</param>
  /// <param name="shift">Outputs the horizontal shift amount in raw pixels.</param>
  /// <param name="cameraIndex">Outputs the associated camera index.</param>
  /// <returns>The starting pixel index on the destination canvas.</returns>
  private int GetColumnShift(float finalX, out float shift, out int cameraIndex)
  {
    shift = 0;
    cameraIndex = 0;
    return 0;
  }

  /// <summary>
  /// Processes the Top channel for a calibration row sample.
  /// </summary>
  private static void ProcessCalibrationSample(ushort rawTop, ushort rawBot, ushort rawCyc, bool isRawTopNeutral, ushort fSecTop, ushort fSecBot, ushort fSecCyc, bool isSecTopNeutral, int srcY, out ushort rawFinTop, out ushort rawFinBot, out ushort rawFinCyc, out bool isFinalNeutral)
  {
    rawFinTop = 0;
    rawFinBot = 0;
    rawFinCyc = 0;
    isFinalNeutral = false;
  }

  private static int ToRowIndex(float y)
  { return 0; }

  private void ProcessRows()
  {
  }

  #endregion

  #region 7. DIAGNOSTICS AND DEBUGGING

  private void AdjustChannels(ref ushort dblExpMsg, ref ushort dblNeuMsg, ref ushort dblBkgMsg)
  {
  }

  /// <summary>
  /// Corrects an image that was captured BEFORE both Stage 1 and Stage 2 correction was implemented.
  /// </summary>
  private void CorrectLegacyImage()
  {
  }

  /// <summary>
  /// Enqueues a horizontal tile batch to the background bus, performing a defensive
  /// deep clone to eliminate data races during compression.
  /// </summary>
  internal void EnqueueTileBatch(int startX, int endX, Image12 srcA, bool isFallback)
  {
  }

  /// <summary>
  /// Intercepts the save/validate phase. If the bus is currently decelerating or 
  /// processing unacknowledged tiles, it blocks the calling thread until complete.
  /// </summary>
  internal void WaitForTileBus()
  {
  }

  /// <summary>
  /// Renders all dirty tiles in a surgical cluster directly to the disk-backed file.
  /// Uses SetPixels for extreme performance.
  /// </summary>
  private void FlushDirtyTiles(ChannelTileBuffer buffer)
  {
  }

  private static void CopyRows(Image12 dest, Image12 src, int startY)
  {
  }
  #endregion

  #region 8. GETTER / SETTER METHODS

  /// <summary>
  /// Calculates the original raw source Y coordinate for a given final destination Y.
  /// </summary>
  public float GetRawY(float finalY, out int cameraIndex)
  {
    cameraIndex = 0;
    return 0;
  }

  public void GetDiagnosticColors(float finalX, float finalY, out SKColorF rawLinear, out SKColorF finalLinear, int sampleSize = 1)
  {
    rawLinear = default;
    finalLinear = default;
  }

  internal SKColorF GetLastRawColor()
  { return default; }

  internal SKColorF GetLastFinalColor()
  { return default; }

  /// <summary>
  /// Gets the X offset applied to the left edge of the scan
  /// For diagnostics
  /// </summary>
  public SKPoint OriginPoint
  { get; }

  /// <summary>
  /// The horizontal resolution of the source camera(s) in mm/px.
  /// This tells the system how much physical width one raw pixel covers.
  /// </summary>
  public MillimetersPerPixel XScaleSource
  { get; internal set; }

  /// <summary>
  /// Updates the physical Z-axis boundaries by applying measured bar heights to the optical center.
  /// Regenerates the top and bottom plane LUTs from the new geometry.
  /// </summary>
  /// <param name="topBarHeightMM">The measured height of the top calibration bar.</param>
  /// <param name="bottomBarHeightMM">The measured height of the bottom calibration bar.</param>
  public void SetCalibrationPlanes(float topBarHeightMM, float bottomBarHeightMM)
  {
  }
  #endregion

  #region 9. DIAGNOSTIC METHODS

  public float[][] GetDiagnosticLUT(float finalY, float z)
  { return null; }

  public LightingQualityAnalyzer.PlaneAnalysis GetLightingAnalysis(int cameraIndex, bool topPlane)
  { return null; }
  #endregion

  #region Save to Calibration File
  /// <summary>
  /// Generates a self-contained Data Transfer Object containing exactly what the firmware needs.
  /// All image data is fully isolated from the live corrector memory.
  /// </summary>
  public ScannerCorrectorCalibrationDto GetCalibrationDto()
  { return null; }

  public ScannerCorrectorProcessingDto GetProcessingDto()
  { return null; }

  public SKBitmap GetWorkingImage()
  { return null; }

  internal void SetWorkingBitmap(EditableBitmap bitmap)
  {
  }

  public void SetSensorCorrectionFromNeutralPatches(SKPoint[] nPoints)
  {
  }

  private void ApplySensorCorrection()
  {
  }

  internal void SaveShiftedImage(int cameraIndex, Image12 image, float offset)
  {
  }

  /// <summary>
  /// Static with a default of true, so the setting applies to all instances at once until something
  /// changes it.
  /// </summary>
  public static bool DiagnosticSaveShiftedImages
  {
    get;
    set;
  } = true;


  private void UpdateOffset(float value)
  {
  }

  private void SaveDiagnosticShift(int cameraIndex, float x, float y)
  {
  }

  /// <summary>
  /// Creates a mask BitImage highlighting areas where the target image has color differences 
  /// exceeding the threshold compared to the specified reference color.
  /// Binary output: White (1) = difference, Black (0) = match/shadow.
  /// </summary>
  /// <param name="image">The target image to analyze.</param>
  /// <param name="threshold">Color difference threshold in Delta E (0-255). Typically 1-10.</param>
  /// <param name="referenceImage">Reference image (offset 0 returns white/no-diff everywhere)</param>
  /// <param name="referenceImageOffset">Y offset for the loaded image - subtract from Y to get shifted position</param>
  /// <param name="rejectShadows">If true, ignores pixels that are dark (shadow rejection)</param>
  /// <param name="shadowSensitivity">How sensitive the shadow rejection is (0.0-2.0). Higher = more shadows rejected</param>
  /// <param name="noSmoothing">If true, skips all smoothing steps for pixel-perfect output (may show noise)</param>
  /// <param name="medianRadius">Radius of maximum filter for edge dilation (0 = disabled). Expands difference regions.</param>
  /// <param name="refBlurRadius">Gaussian blur radius for reference image before diff (0 = disabled).</param>
  /// <param name="targetBlurRadius">Gaussian blur radius for target image before diff (0 = disabled).</param>
  /// <returns>1-bit BitImage where 1 = significant difference, 0 = match or shadow</returns>
  public static BitImage CreateDeltaEMaskFromImage12(
      BlockBasedImage2 targetImage,
      float targetImageOffset,
      Image12 referenceImage,
      float referenceImageOffset,
      float threshold = 5.0f,
      bool rejectShadows = true,
      float shadowSensitivity = 1.0f,
      bool noSmoothing = false,
      int medianRadius = 12,
      int refBlurRadius = 5,
      int targetBlurRadius = 0)
  {
    return null;
  }

  public int[][] BuildMask(float extractionSensitivity, int blurRadius = 5)
  {
    return null;
  }

  /// <summary>
  /// Purifies a noisy, hole-filled mask into a solid "Landmass vs. Sea" topographic map
  /// using the zero-allocation Integral Image throughput methodology (O(N)).
  /// </summary>
  /// <param name="maskAlpha">The input MaskAlpha from the high-sensitivity topological block.</param>
  /// <param name="width">Width of the mask image.</param>
  /// <param name="height">Height of the mask image.</param>
  /// <returns>A purified, pseudo-normalized topology MaskAlpha.</returns>
  private static int[] PurifyMask(bool[] maskAlpha, int width, int height)
  { return null; }

  /// <summary>
  /// Diagnostic only - extracts neutral gray patches (R = G = B) from a reference image.
  /// </summary>
  public static float[] NPatches
  { get; }
  #endregion

  #region 10. DISPOSALS

  /// <summary>
  /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources that are used by the current instance of the <see cref="ScannerCorrector2"/> class.
  /// </summary>
  /// <remarks>This method implements the <see cref="IDisposable"/> interface, allowing callers to release resources deterministically when the object is no longer needed.</remarks>
  public void Dispose()
  { }

  /// <summary>
  /// Gets a value indicating whether the current object has been disposed.
  /// </summary>
  /// <remarks>Once an object is disposed, its resources are released and it is no longer available for
  /// use. Attempts to access members of a disposed object may result in exceptions.</remarks>
  public bool Disposed { get; } = true;

  protected void Dispose(bool disposing)
  {
  }
  #endregion

  #region Diagnostic Bus

  bool _diagnosticBusActive;

  #endregion
}
