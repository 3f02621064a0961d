/*
 * Turns a raw photo into a corrected 100 dpi image on a background task that the constructor
 * starts. The task runs Calibrator on the raw bitmap with the photo inverted, target verification
 * on and the output trimmed to the valid area. For preconditioning files it then crops the result
 * to a conditioning range. Finally it moves each calibration target into the corrected frame and
 * checks it, collecting failures in FoundTargets. StartCorrection awaits that task, and Dispose
 * cancels its token and releases the working images. Errors reach listeners through
 * INotifyDataErrorInfo, backed by an ErrorsContainer created lazily.
 */
using Imaging;
using GarviZo;
using GarviZo.Unit;
using Prism.Mvvm;
using GarteLio.Calibration;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace GarteLio.EngineModels
{
    /// <summary>
    /// Driver for lighting/distortion correction:
    /// takes in a raw unmodified image and the calibration information to provide a 100dpi image that has lighting correction and
    /// skews have been straightened.
    /// </summary>
    public partial class ImageCorrectionEngine : BindableBase, IDisposable, INotifyDataErrorInfo
    {

        /// <summary>
        /// The work starts at once on a thread-pool task. Any exception it throws surfaces only
        /// when StartCorrection awaits correctionTask, not from this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageCorrectionEngine(EditableBitmap rawImage, CalibrationData2 calibration, bool ignoreDistortion, bool ignoreLighting, List<BasicPoint> knownBackgroundTargets = null)
        {
            // Assigned before the task starts, so a caller reading FoundTargets early gets an
            // empty list rather than null.
            FoundTargets = new List<System.Drawing.PointF>();

            cts = new CancellationTokenSource();
            correctionTask = Task.Run(() =>
            {
                // This check runs inside the task, so a missing image or calibration shows up as a
                // faulted task at the await in StartCorrection.
                if (rawImage == null || calibration == null)
                {
                    throw new Exception("You must set the raw image and calibration data first!");
                }

                CorrectedImage = null;
                List<Rectangle> errs = new List<Rectangle>();

                // Stored on the instance because CheckCropArea reads IgnoreCropPhotoMask from this
                // field, not from the parameter.
                this.calibration = calibration;

                // Logs each step, then forwards the progress and message. It always passes
                // rawImage as the image, whatever bitmap the calibrator reports.
                Imaging.Calibration.UpdateStatus statusFunc = (a, b, c) =>
                {
                    DebugTool.Log($"ImageCorrectionE:: {c}: {b}");
                    OnUpdateStatus?.Invoke(a, rawImage, c);
                };

                // Calibrator prefers a forced scale over the resolution stored in the bitmap copy.
                // Here that scale comes from the raw image's pixel and inch sizes.
                var calibrator = new Calibrator(calibration, ignoreDistortion, ignoreLighting, forcedPixelScale: new ValtaVel.MillimetersPerPixel(rawImage.WidthPixels, rawImage.HeightPixels, rawImage.WidthInch, rawImage.HeightInch));

                // force in some discovery points if specified and look for the rest

                bool successful;
                // The three true flags turn the photo 180 degrees, start target verification and
                // crop to the calibrated area. The call returns null with successful false when
                // the aspect ratio check fails or the pixel scale is missing or zero.
                CorrectedImage = calibrator.GetCompleteCalibratedImage(rawImage.GetBitmap(),
                                                                            statusFunc,
                                                                            true,
                                                                            true,
                                                                            out successful,
                                                                            true);

                // This runs before the success check below, so it can receive a null
                // CorrectedImage.
                if (knownBackgroundTargets != null)
                    ProcessKnownBackgroundTargets(CorrectedImage, 50, cts.Token);


                if (successful && CorrectedImage != null)
                {
                    // Masked branch: crops to RangeOutsideSlabConditioningTarget, unless
                    // CheckCropArea finds that range already covers the whole image.
                    if (calibration.FileType == SlabFileType.Preconditioning && !calibration.IgnoreCropPhotoMask)
                    {
                        // Becomes true only when the crop rectangle reaches the right or bottom
                        // edge. The throw further down then fails the task.
                        bool allOutsideOfRange = false;
                        if (!CheckCropArea(CorrectedImage, 50, cts.Token))
                        {
                            statusFunc(50, rawImage, $"Look for outside the crop marks...");

                            DebugTool.Log($"View1");
                            var uo = CalibrationData2.RangeOutsideSlabConditioningTarget;
                            // The range's four corners go through the same transform the
                            // calibrator applied to the photo.
                            var matrix = new BasicMatrix(new BasicPoint[] { uo.TopLeft, uo.TopRight, uo.BottomRight, uo.BottomLeft });
                            var transformed = matrix.MultiplyMatrixWith(calibrator.TransformAmount);

                            DebugTool.Log($"View2");
                            // Entries 0 and 1 become left and top, and entries 4 and 5 become
                            // right and bottom. The loop below compares these with fractions of
                            // the image size, so they are treated as values from 0 to 1.
                            var uoNew = new SkiaSharp.SKRect((float)transformed.Matrix[0].Number,
                                                    (float)transformed.Matrix[1].Number,
                                                    (float)transformed.Matrix[4].Number,
                                                    (float)transformed.Matrix[5].Number);

                            // The corrected image is drawn over a white background, so any
                            // transparent areas come out white in the copy.
                            SkiaSharp.SKBitmap copyImage = new SkiaSharp.SKBitmap(CorrectedImage.WidthPixels, CorrectedImage.HeightPixels);
                            using (var canvas = new SkiaSharp.SKCanvas(copyImage))
                            {
                                canvas.Clear(SkiaSharp.SKColors.White);
                                canvas.DrawBitmap(CorrectedImage.SKBitmap, 0, 0);
                            }

                            DebugTool.Log($"View3");
                            // Pixels hands back an array, so the edits only take effect when it is
                            // assigned back after the loop.
                            var pixels = copyImage.Pixels;
                            for (int i = 0; i < pixels.Length; ++i)
                            {
                                // x and y are the pixel's column and row as fractions. For
                                // example, on a 1000-wide image, i = 2503 is column 503 (x =
                                // 0.503) in row 2 (y = 2 / height).
                                float x = (i % copyImage.Width) / (float)copyImage.Width;
                                float y = (i / copyImage.Width) / (float)copyImage.Height;

                                if (uoNew.Contains(x, y))
                                {
                                    continue;
                                }

                                var intValue = SkiaSharp.SKColors.White;

                                // Every pixel outside the range is painted white; pixels inside
                                // are left alone.
                                pixels[i] = intValue;
                            }
                            copyImage.Pixels = pixels;

                            DebugTool.Log($"View4");
                            // Converts the fractional edges into pixels. For example, (0.1, 0.2,
                            // 0.9, 0.8) on a 1000 x 500 image gives Left 100, Top 100, Width 800
                            // and Height 300, so Right is 900 and Bottom is 400.
                            Rectangle rect = new Rectangle((int)(uoNew.Left * CorrectedImage.WidthPixels),
                                                        (int)(uoNew.Top * CorrectedImage.HeightPixels),
                                                        (int)(uoNew.Width * CorrectedImage.WidthPixels),
                                                        (int)(uoNew.Height * CorrectedImage.HeightPixels));

                            DebugTool.Log($"This image is... {CorrectedImage.WidthPixels} x {CorrectedImage.HeightPixels}");
                            DebugTool.Log($"This image is... {copyImage.Width} x {copyImage.Height}");

                            DebugTool.Log($"Crop is rect = [ {rect.Left},  {rect.Top},  {rect.Right},  {rect.Bottom} | {rect.Width}x{rect.Height} ]");
                            DebugTool.Log($"Note on CROP: {(rect.Right >= copyImage.Width ? $"{rect.Right} >= {copyImage.Width}" : "")}  {(rect.Bottom >= copyImage.Height ? $"{rect.Bottom} >= {copyImage.Height}" : "")}");
                            // The crop needs Right at most Width - 2 and Bottom at most Height -
                            // 2. In the example above, 900 < 999 and 400 < 499, so the crop goes
                            // ahead.
                            if (rect.Right < copyImage.Width - 1 && rect.Bottom < copyImage.Height - 1)
                            {
                                try
                                {
                                    // The cropped region is encoded as PNG at quality 255 and
                                    // loaded into a new EditableBitmap. If the crop or the
                                    // encoding throws, CorrectedImage keeps the uncropped,
                                    // masked-off result.
                                    CorrectedImage = new Imaging.EditableBitmap(copyImage.Crop(new SkiaSharp.SKRectI(rect.Left, rect.Top, rect.Right, rect.Bottom)).Encode(SkiaSharp.SKEncodedImageFormat.Png, 255).ToArray());
                                }
                                catch
                                {

                                }
                            }
                            else
                            {
                                allOutsideOfRange = true;
                            }

                            DebugTool.Log($"View5");

                            statusFunc(75, rawImage, $"Created CropArea target...");
                        }

                        if (allOutsideOfRange)
                        {
                            // Fails the task, and StartCorrection rethrows it to its caller.
                            throw new BitmapProcessorException("Crop could not be performed.... something bad happened");
                        }

                        DebugTool.Log($"View6");
                    }

                    // Mask-ignored branch: crops to the corners given by AddTargetPoints. Unlike
                    // the masked branch it never throws for an edge-touching rectangle, but a crop
                    // failure is not caught.
                    if (calibration.FileType == SlabFileType.Preconditioning && calibration.IgnoreCropPhotoMask)
                    {
                        DebugTool.Log($"View7");
                        // CheckCropArea returns true whenever fewer than four target points exist,
                        // so this block always has the four points it indexes.
                        if (!CheckCropArea(CorrectedImage, 50, cts.Token))
                        {
                            statusFunc(50, rawImage, $"Look for outside the crop marks...");


                            var bp = new List<BasicPointSerialized>(CalibrationData2.AddTargetPoints.Clone());

                            // Sorted by angle about their centre, four corner points come top-left,
                            // top-right, bottom-right, bottom-left, as in the masked branch; at least
                            // four points are required.
                            double cx = bp.Average(p => p.x), cy = bp.Average(p => p.y);
                            // With image rows growing downward and centre (50,50), the points
                            // (0,0), (100,0), (100,100) and (0,100) give -135, -45, 45 and 135
                            // degrees, so they sort in exactly that order.
                            bp.Sort((a, b) =>
                            {
                                return Math.Atan2(a.y - cy, a.x - cx).CompareTo(Math.Atan2(b.y - cy, b.x - cx));
                            });

                            // Only the first four sorted points are used; any further points are
                            // ignored.
                            var matrix = new BasicMatrix(new BasicPoint[]
                            {
                    bp[0], bp[1], bp[2], bp[3]
                            });

                            DebugTool.Log($"View7 ao = [ {bp[0].ToString()}, {bp[1].ToString()}, {bp[2].ToString()}, {bp[3].ToString()}]");
                            var transformed = matrix.MultiplyMatrixWith(calibrator.TransformAmount);

                            DebugTool.Log($"View8");
                            var uoNew = new SkiaSharp.SKRect((float)transformed.Matrix[0].Number,
                                                    (float)transformed.Matrix[1].Number,
                                                    (float)transformed.Matrix[4].Number,
                                                    (float)transformed.Matrix[5].Number);

                            SkiaSharp.SKBitmap copyImage = new SkiaSharp.SKBitmap(CorrectedImage.WidthPixels, CorrectedImage.HeightPixels);
                            using (var canvas = new SkiaSharp.SKCanvas(copyImage))
                            {
                                canvas.Clear(SkiaSharp.SKColors.White);
                                canvas.DrawBitmap(CorrectedImage.SKBitmap, 0, 0);
                            }

                            DebugTool.Log($"View9");
                            var pixels = copyImage.Pixels;
                            for (int i = 0; i < pixels.Length; ++i)
                            {
                                float x = (i % copyImage.Width) / (float)copyImage.Width;
                                float y = (i / copyImage.Width) / (float)copyImage.Height;

                                if (uoNew.Contains(x, y))
                                {
                                    continue;
                                }

                                var intValue = SkiaSharp.SKColors.White;

                                pixels[i] = intValue;
                            }
                            copyImage.Pixels = pixels;

                            DebugTool.Log($"View10");
                            Rectangle rect = new Rectangle((int)(uoNew.Left * CorrectedImage.WidthPixels),
                                                        (int)(uoNew.Top * CorrectedImage.HeightPixels),
                                                        (int)(uoNew.Width * CorrectedImage.WidthPixels),
                                                        (int)(uoNew.Height * CorrectedImage.HeightPixels));
                            DebugTool.Log($"View11");

                            // Same edge rule as the masked branch, but with no else. A rectangle
                            // that reaches an edge simply leaves the image uncropped.
                            if (rect.Right < copyImage.Width - 1 && rect.Bottom < copyImage.Height - 1)
                            {
                                CorrectedImage = new Imaging.EditableBitmap(copyImage.Crop(new SkiaSharp.SKRectI(rect.Left, rect.Top, rect.Right, rect.Bottom)).Encode(SkiaSharp.SKEncodedImageFormat.Png, 255).ToArray());
                            }

                            DebugTool.Log($"View12");
                            statusFunc(75, rawImage, $"Created CropArea target...");
                        }
                        DebugTool.Log($"View12");
                    }

                    DebugTool.Log($"View13");
                    statusFunc(95, rawImage, "Completed Image Calibration");


                    // These hold the reports for the top-left and top-right scale targets apart
                    // from the other targets.
                    TargetConfirmationReport? tlTgt = null;
                    TargetConfirmationReport? trTgt = null;

                    var tc = calibration.Targets;
                    // The four scale targets, combined with the calibrator's transform, give the
                    // mapping from calibration coordinates into the corrected image.
                    var matrix2 = new BasicMatrix(new BasicPoint[]
                    {
                        CalibrationData2.TopLeftScaleAdjustTarget,
                        CalibrationData2.TopRightScaleAdjustTarget,
                        CalibrationData2.BottomRightScaleAdjustTarget,
                        CalibrationData2.BottomLeftScaleAdjustTarget,
                    });
                    var transformed2 = matrix2.MultiplyMatrixWith(calibrator.TransformAmount);


                    // Each target's moved location is written back into calibration.Targets, so
                    // the calibration object passed in is changed.
                    foreach (var tg in tc)
                    {

                        var pt = tg.TargetLocation.ToPoint();
                        var newPlace = transformed2.TransformPoint(pt);
                        tg.TargetLocation = newPlace;


                        // Targets that land outside the image, or on its last row or column, are
                        // skipped without any report.
                        if (tg.TargetLocation.X >= CorrectedImage.WidthPixels - 1 ||
                            tg.TargetLocation.Y >= CorrectedImage.HeightPixels - 1 ||
                            tg.TargetLocation.X < 0 ||
                            tg.TargetLocation.Y < 0)
                        {
                            continue;
                        }

                        var err = TargetHelper.ConfirmTargetLocation(CorrectedImage, tg, tg.TargetLocation, out var _);

                        // A target whose moved location equals the top-left scale target's
                        // original point is recorded separately and not counted as a failure.
                        if (tg.TargetLocation == CalibrationData2.TopLeftScaleAdjustTarget.ToPoint())
                        {
                            tlTgt = err;
                            continue;
                        }

                        if (tg.TargetLocation == CalibrationData2.TopRightScaleAdjustTarget.ToPoint())
                        {
                            trTgt = err;
                            continue;
                        }

                        // FoundTargets receives the location of each remaining target whose
                        // confirmation failed.
                        if (err.Successful)
                        {
                        }
                        else
                        {
                            FoundTargets.Add(new PointF(tg.TargetLocation.X, tg.TargetLocation.Y));
                            errs.Add(TargetHelper.GetTarget(CorrectedImage, tg.TargetLocation.ToPoint(), out var _, 100));
                        }
                    }

                    // Raised once, after every target has been checked.
                    RaiseErrorsChanged(nameof(CorrectedImage));
                }
                else
                {
                    // Reached when calibration returned null. The exception faults the task and is
                    // rethrown at the await in StartCorrection.
                    throw new Exception("Somehow the image is invalid and we can't provide a normalized view");
                }
                return CorrectedImage;
            }, cts.Token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckOrientation(CancellationToken token)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckCropArea(EditableBitmap image, float progress, CancellationToken token)
        {
            // The image already lies within its crop marks when the conditioning range is the
            // whole image, or (crop mask ignored) when there are not four target points to crop to.
            token.ThrowIfCancellationRequested();
            ReportStatus("Checking the crop area...", image, progress);
            if (calibration.IgnoreCropPhotoMask)
                return CalibrationData2.AddTargetPoints.Count < 4;
            var area = CalibrationData2.RangeOutsideSlabConditioningTarget;
            // A range of exactly (0,0), (1,0), (1,1), (0,1) covers the whole image and gives true.
            // A top-left X of 0.05 gives false, so cropping happens.
            return area.TopLeft.X <= 0 && area.TopLeft.Y <= 0 && area.TopRight.X >= 1 && area.TopRight.Y <= 0
                && area.BottomRight.X >= 1 && area.BottomRight.Y >= 1 && area.BottomLeft.X <= 0 && area.BottomLeft.Y >= 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // Lazy defers building the container until the first read of ErrorsContainer.
            errorsContainer = new Lazy<ErrorsContainer<string>>(CreateErrorsContainer);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ErrorsContainer<string> CreateErrorsContainer()
        {
            // The container calls back with a property name whenever that property's errors
            // change, and the callback forwards this as ErrorsChanged.
            return new ErrorsContainer<string>(OnContainerErrorsChanged);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContainerErrorsChanged(string propertyName)
        {
            OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Lets go of the working images; the corrected image stays with the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cleanup()
        {
            // Each field is set to null after disposal, so a second Cleanup does not dispose it
            // again.
            workingImage?.Dispose();
            workingImage = null;
            binaryImage?.Dispose();
            binaryImage = null;
        }

        #region Error Handling
        /// <summary>
        /// The first read creates the errors container.
        /// </summary>
        public bool HasErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ErrorsContainer.HasErrors;
            }
        }
        protected Lazy<ErrorsContainer<string>> errorsContainer;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected ErrorsContainer<string> ErrorsContainer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Nothing in the constructor calls Initialize, so the container is set up here on
                // first use.
                if (errorsContainer == null)
                    Initialize();
                return errorsContainer.Value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ErrorsContainer.GetErrors(propertyName);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaiseErrorsChanged(string propertyName)
        {
            OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnErrorsChanged(DataErrorsChangedEventArgs e)
        {
            ErrorsChanged?.Invoke(this, e);
        }
        #endregion

        #region Correction Status (Sorta)

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportStatus(string message, EditableBitmap image, float progress)
        {
            OnUpdateStatus?.Invoke((int)progress, image, message);
        }

        /// <summary>
        /// Raised from the correction task's thread, so handlers do not run on the UI thread.
        /// </summary>
        public event UpdateStatusHandler OnUpdateStatus;

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value actually changes, and it is
        /// called from the task thread.
        /// </summary>
        public EditableBitmap CorrectedImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return correctedImage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(ref correctedImage, value);
            }
        }
        public List<PointF> FoundTargets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return foundTargets;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                foundTargets = value;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Cancelling does not wait for the task. It stops the task if it has not started yet, and
        /// CheckCropArea throws once the token is cancelled. DisposedValue makes repeated calls do
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!DisposedValue)
            {
                if (disposing)
                {
                    cts?.Cancel();
                    Cleanup();
                }
                DisposedValue = true;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Becomes true only after StartCorrection's await finishes without an exception. If the
        /// task faults, it stays false.
        /// </summary>
        public bool CorrectionDone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return correctionDone;
            }
        }
        /// <summary>
        /// Waits for the correction the constructor started and gives its image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<EditableBitmap> StartCorrection()
        {
            started = true;
            // The constructor always assigns correctionTask. Awaiting it rethrows any exception
            // raised inside the task.
            if (correctionTask != null)
                await correctionTask;
            correctionDone = true;
            // Returns the property, which the task set before finishing, rather than the task's
            // own result.
            return CorrectedImage;
        }


        #region Correction Status (Sorta)
        /// <summary>
        /// Null until the correction task has run the line that stores it.
        /// </summary>
        private CalibrationData2 calibration;

        private bool DisposedValue;
        private bool correctionDone;

        #endregion
        #region Private member(s)
        private EditableBitmap _rawImage;
        private EditableBitmap correctedImage;
        private EditableBitmap workingImage;
        private EditableBinaryBitmap binaryImage;
        private List<System.Drawing.PointF> foundTargets;
        private bool started;
        private Task correctionTask;
        /// <summary>
        /// Created by the constructor and cancelled only by Dispose.
        /// </summary>
        private CancellationTokenSource cts;
        #endregion
    }
}
