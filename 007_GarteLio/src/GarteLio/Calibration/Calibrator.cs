using Imaging;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using GalviNia;
using TelbeRo;
using ValtaVel;
using Prism.Mvvm;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using GarteLio.EngineModels;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using UpdateStatus = Imaging.Calibration.UpdateStatus;

namespace GarteLio.Calibration
{
    /// <summary>
    /// Driver for lighting/distortion correction:
    /// takes in a bitmap capture and the data from the batch export and provides a 100dpi image that has lighting correction and
    /// skews have been straightened.
    /// 
    /// Use GetCompleteCalibratedImage to initiate the process
    /// </summary>
    public class Calibrator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ValtaVel.MillimetersPerPixel GetPixelScale()
        {
            // A forced scale wins over the resolution the photo says it has.
            return forcedPixelScale ?? workingImage?.DeterminePixelSize();
        }

        public int ValidCalibratedWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return validCalibratedWidth;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                validCalibratedWidth = value;
            }
        }

        public int ValidCalibratedHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return validCalibratedHeight;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                validCalibratedHeight = value;
            }
        }

        public CalibrationData2 Calibration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return calibration;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateForcedPixelScale(ValtaVel.MillimetersPerPixel newScale)
        {
            forcedPixelScale = newScale;
        }

        /// <summary>
        /// Last width and height start at -1 so that the first image never matches a previously
        /// seen size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Calibrator(CalibrationData2 calibration, bool ignoreDistortion, bool ignoreLighting, bool reporting = false, ValtaVel.MillimetersPerPixel forcedPixelScale = null)
        {
            lastWidth = -1;
            lastHeight = -1;
            ValidCalibratedWidth = ValidCalibratedHeight = 0;
            this.calibration = calibration;
            this.ignoreDistortion = ignoreDistortion;
            this.ignoreLighting = ignoreLighting;
            this.forcedPixelScale = forcedPixelScale;

            // Each calibrator has its own verification utility, so verification results are per
            // instance.
            targetVerification = new VerificationTargetUtility();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Bitmap ToBitmap(SKBitmap bitmap)
        {
            // Skia's BGRA rows are laid out as GDI's 32-bit ARGB rows.
            var result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var data = result.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, result.PixelFormat);
            byte[] row = new byte[bitmap.Width * 4];
            for (int y = 0; y < bitmap.Height; y++)
            {
                System.Runtime.InteropServices.Marshal.Copy(bitmap.GetPixels() + y * bitmap.RowBytes, row, 0, row.Length);
                System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            result.UnlockBits(data);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BasicMatrix ToBasicMatrix(SKMatrix matrix)
        {
            return new BasicMatrix(matrix.ScaleX, matrix.SkewY, matrix.ScaleY, matrix.SkewX, matrix.TransX, matrix.TransY);
        }

        /// <summary>
        /// Get a string regarding transformation values used in creating the calibrated data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShiftNotice()
        {
            return $"Rotated {rotationAmount?.Datum ?? 0:0.###} degrees, shifted {shiftAmount?.Datum ?? 0:0.###} mm";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Bitmap CopyBitmap(System.Drawing.Bitmap bitmap)
        {
            // The copy keeps the photo's resolution, which sets its pixel scale.
            var copy = new System.Drawing.Bitmap(bitmap);
            copy.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            return copy;
        }

        /// <summary>
        /// Tell me if the calibration target verification produced errors
        /// </summary>
        public bool VerificationHasErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetVerification.HasErrors;
            }
        }

        /// <summary>
        /// Missing calibration targets when doing the look for
        /// </summary>
        public string VerificationErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetVerification.Errors;
            }
        }

        /// <summary>
        /// Rotation amount used for calibration
        /// </summary>
        public Degree RotationAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return rotationAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                rotationAmount = value;
            }
        }

        /// <summary>
        /// Shift amount used for calibration
        /// </summary>
        public Millimeter ShiftAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return shiftAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                shiftAmount = value;
            }
        }

        /// <summary>
        /// Matrix representing the transformation as an x,y location
        /// </summary>
        public BasicMatrix TransformAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return transformAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                transformAmount = value;
            }
        }


        /// <summary>
        /// The primary step in calibration is to see if any image corrections need to take place.
        /// These include rotation, shifting, lighting correction
        /// Then translation so the output has a dpi = 100
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Imaging.EditableBitmap GetCompleteCalibratedImage(System.Drawing.Bitmap loaded, UpdateStatus statusFunc, bool invertPhoto, bool lookForValidation, out bool successful, bool trimToValidArea = false)
        {
            successful = false;
            if (null == loaded || null == calibration || !IsValidBitmap(loaded))
                return null;

            statusFunc?.Invoke(1, null, "Preparing the photo");
            using (var copy = CopyBitmap(loaded))
            {
                // A camera mounted the other way round takes the slab upside down.
                if (invertPhoto)
                    copy.RotateFlip(RotateFlipType.Rotate180FlipNone);

                using (var source = copy.ToEditableBitmap())
                {
                    workingImage = source;
                    if (lookForValidation)
                    {
                        targetVerification = new VerificationTargetUtility(source.Clone(), calibration.Targets.Select(target => new BasicPoint(target.TargetLocation.X, target.TargetLocation.Y)).ToList(), GetPixelScale(), ignoreLighting);
                        verificationTask = Task.Run(() => !targetVerification.LookForErrors());
                        verificationTask.ContinueWith(task => NotifyCompletedTargetVerification());
                    }

                    var result = GetCalibratedImage(source, statusFunc, trimToValidArea);
                    workingImage = null;
                    successful = null != result;
                    return result;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyCompletedTargetVerification()
        {
            OnCompletedTargetVerification?.Invoke();
        }
        /// <summary>
        /// The calibration target verification can explain some questions about the image capture and can be used when errors
        /// occcur to see what went wrong.
        /// </summary>
        public event Action OnCompletedTargetVerification;

        /// <summary>
        /// Get the bounding box of the calibrated area
        /// </summary>
        public BoundingBox CalibratedArea
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return calibratedArea;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                calibratedArea = value;
            }
        }

        /// <summary>
        /// The calibration target verification can explain some questions about the image capture and can be used when errors
        /// occcur to see what went wrong.
        /// </summary>
        public VerificationTargetUtility TargetVerification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetVerification;
            }
        }

        /// <summary>
        /// Perform the bulk of the calibration by checking lighting correction / transforming the geometry of the image to flat / scaling the image to 100dpi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Imaging.EditableBitmap GetCalibratedImage(Imaging.EditableBitmap loaded, UpdateStatus statusFunc, bool trimToValidArea = false)
        {
            var pixelScale = GetPixelScale();
            if (null == pixelScale || pixelScale.IsZero)
                return null;

            statusFunc?.Invoke(25, loaded, "Straightening the photo");
            ProcessImage(loaded);

            // The straightened photo is scaled so that each output pixel is 1/100 inch.
            var matrix = SKMatrix.Concat(SKMatrix.CreateScale((float)(pixelScale.MillimetersPerPixelX / CalibratedMillimetersPerPixel), (float)(pixelScale.MillimetersPerPixelY / CalibratedMillimetersPerPixel)), transform);
            var corners = new[] { new PointF(0, 0), new PointF(loaded.Width, 0), new PointF(loaded.Width, loaded.Height), new PointF(0, loaded.Height) }
                .Select(corner => matrix.MapPoint(corner.X, corner.Y)).ToList();
            ValidCalibratedWidth = (int)Math.Round(corners.Max(p => p.X) - corners.Min(p => p.X));
            ValidCalibratedHeight = (int)Math.Round(corners.Max(p => p.Y) - corners.Min(p => p.Y));
            matrix = SKMatrix.Concat(SKMatrix.CreateTranslation(-corners.Min(p => p.X), -corners.Min(p => p.Y)), matrix);
            CalibratedArea = new BoundingBox(corners.Select(p => new BasicPoint(p.X - corners.Min(c => c.X), p.Y - corners.Min(c => c.Y))));

            statusFunc?.Invoke(50, loaded, "Scaling the photo");
            Imaging.EditableBitmap result;
            using (var source = loaded.SKBitmap)
            using (var target = new SKBitmap(Math.Max(1, ValidCalibratedWidth), Math.Max(1, ValidCalibratedHeight), SKColorType.Bgra8888, SKAlphaType.Unpremul))
            {
                using (var canvas = new SKCanvas(target))
                using (var paint = new SKPaint { FilterQuality = SKFilterQuality.High })
                {
                    canvas.Clear(SKColors.White);
                    canvas.SetMatrix(matrix);
                    canvas.DrawBitmap(source, 0, 0, paint);
                }
                result = ToBitmap(target).ToEditableBitmap();
            }
            result.SetResolution(new ValtaVel.MillimetersPerPixel(CalibratedMillimetersPerPixel));

            // The straightened photo's own corners bound the area the calibration is valid in.
            if (trimToValidArea)
                result.Crop((int)CalibratedArea.X.LowerBounds, (int)CalibratedArea.Y.LowerBounds, (int)CalibratedArea.X.Size, (int)CalibratedArea.Y.Size);

            statusFunc?.Invoke(100, result, "Calibrated");
            return result;
        }

        /// <summary>
        /// Finds the straightening of the photo: unless distortion is ignored and when the four scale
        /// targets lie in the photo, the turn that makes its top targets level, about the top-left
        /// target, which then becomes the origin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessImage(Imaging.EditableBitmap image)
        {
            transform = SKMatrix.Identity;
            RotationAmount = new Degree(0);
            ShiftAmount = new Millimeter(0);
            if (!ignoreDistortion && CheckTargets())
            {
                var topLeft = CalibrationData2.TopLeftScaleAdjustTarget;
                var topRight = CalibrationData2.TopRightScaleAdjustTarget;
                double angle = Math.Atan2(topRight.Y - topLeft.Y, topRight.X - topLeft.X) * 180 / Math.PI;
                transform = SKMatrix.Concat(SKMatrix.CreateTranslation(-(float)topLeft.X, -(float)topLeft.Y), SKMatrix.CreateRotationDegrees(-(float)angle, (float)topLeft.X, (float)topLeft.Y));
                RotationAmount = new Degree(angle);
                ShiftAmount = new Millimeter(Math.Sqrt(topLeft.X * topLeft.X + topLeft.Y * topLeft.Y) * GetPixelScale().MillimetersPerPixelScalar);
            }
            TransformAmount = ToBasicMatrix(transform);
        }

        /// <summary>
        /// A photo matches the calibration's camera when its aspect ratio is within
        /// AspectChangeTolerance of the reference image's; a calibration with no reference image
        /// takes any photo. A photo of the size last checked is not checked again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidBitmap(System.Drawing.Bitmap bitmap)
        {
            if (bitmap.Width == lastWidth && bitmap.Height == lastHeight)
                return true;
            if (calibration.RefSpec.Width > 0 && calibration.RefSpec.Height > 0
                && Math.Abs((double)bitmap.Width / bitmap.Height - calibration.RefSpec.AspectRatio) > AspectChangeTolerance * calibration.RefSpec.AspectRatio)
                return false;
            lastWidth = bitmap.Width;
            lastHeight = bitmap.Height;
            return true;
        }

        /// <summary>
        /// The photo's EXIF data names the reference image's size, bit depth and shutter mode; a
        /// calibration with no reference image takes any photo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidExif(SimpleEXIFData exif)
        {
            var reference = calibration.RefSpec;
            return reference.Width == 0 || (exif.ImageWidth == reference.Width && exif.ImageHeight == reference.Height
                && exif.BitsPerSample == reference.BitDepth && exif.ShutterMode == reference.ShutterMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.PointF TransformPoint(System.Drawing.PointF point)
        {
            var mapped = transform.MapPoint(point.X, point.Y);
            return new PointF(mapped.X, mapped.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.PointF InverseTransformPoint(System.Drawing.PointF point)
        {
            transform.TryInvert(out SKMatrix inverse);
            var mapped = inverse.MapPoint(point.X, point.Y);
            return new PointF(mapped.X, mapped.Y);
        }

        /// <summary>
        /// The four scale targets are set and lie in the working photo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckTargets()
        {
            var targets = new[] { CalibrationData2.TopLeftScaleAdjustTarget, CalibrationData2.TopRightScaleAdjustTarget, CalibrationData2.BottomRightScaleAdjustTarget, CalibrationData2.BottomLeftScaleAdjustTarget };
            return targets.All(target => null != target && (target.X != 0 || target.Y != 0)
                && null != workingImage && workingImage.ContainsPoint((int)target.X, (int)target.Y));
        }

        /// <summary>
        /// The calibrated image's pixel size: 100 dots per inch.
        /// </summary>
        public const double CalibratedMillimetersPerPixel = 0.254;

        private int validCalibratedWidth;
        private int validCalibratedHeight;
        private BasicMatrix transformAmount;
        private SKMatrix transform = SKMatrix.Identity;

        private int lastWidth;
        private int lastHeight;

        CalibrationData2 calibration;
        bool ignoreDistortion,
             ignoreLighting;

        private ValtaVel.MillimetersPerPixel forcedPixelScale;

        /// <summary>
        /// Allowed fractional change in aspect ratio, 0.01 meaning one percent.
        /// </summary>
        public const float AspectChangeTolerance = 0.01f;


        Imaging.EditableBitmap workingImage;
        #region Task Methods
        Task<bool> verificationTask;
        #endregion

        #region Angle Rotation + Translation Shift
        Degree rotationAmount;
        Millimeter shiftAmount;
        #endregion

        #region Private Member(s)
        BoundingBox calibratedArea;
        VerificationTargetUtility targetVerification;
        #endregion

        public enum Type
        {
            Full,
            Simple
        }
    }
}
