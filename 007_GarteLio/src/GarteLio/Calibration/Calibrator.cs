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
            return null;
        }

        public int ValidCalibratedWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }

        public int ValidCalibratedHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }

        public CalibrationData2 Calibration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateForcedPixelScale(ValtaVel.MillimetersPerPixel newScale)
        {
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
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BasicMatrix ToBasicMatrix(SKMatrix matrix)
        {
            return null;
        }

        /// <summary>
        /// Get a string regarding transformation values used in creating the calibrated data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShiftNotice()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Bitmap CopyBitmap(System.Drawing.Bitmap bitmap)
        {
            return null;
        }

        /// <summary>
        /// Tell me if the calibration target verification produced errors
        /// </summary>
        public bool VerificationHasErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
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
                return null;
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
                return default(Degree);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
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
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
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
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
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
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyCompletedTargetVerification()
        {
            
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
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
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
                return null;
            }
        }

        /// <summary>
        /// Perform the bulk of the calibration by checking lighting correction / transforming the geometry of the image to flat / scaling the image to 100dpi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Imaging.EditableBitmap GetCalibratedImage(Imaging.EditableBitmap loaded, UpdateStatus statusFunc, bool trimToValidArea = false)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessImage(Imaging.EditableBitmap image)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidBitmap(System.Drawing.Bitmap bitmap)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidExif(SimpleEXIFData exif)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.PointF TransformPoint(System.Drawing.PointF point)
        {
            return default(System.Drawing.PointF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.PointF InverseTransformPoint(System.Drawing.PointF point)
        {
            return default(System.Drawing.PointF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckTargets()
        {
            return true;
        }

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
