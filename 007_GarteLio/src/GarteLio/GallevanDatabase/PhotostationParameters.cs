using GarviZo;
using Prism.Mvvm;
using System;
using System.Drawing;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Class to hold camera-full photostation settings parameters. 
    /// JSON serialization and deserialization using Newtownsoft.JSON maintains backward compatibility with older serialized settings.
    /// </summary>
    [Serializable]
    public class PhotostationParameters: BindableBase
    {
        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool DisableDistortionCorrection { get; set; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool DisableLightingCorrection { get; set; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool GallevanScanner { get; set; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool D2Scanner { get; set; }

        /// <summary>
        /// Enable the scanner. Scanner settings will be placed in this parameters document for now, will move to another config object later.
        /// </summary>
        public float ScanSpeed { get; set; }

        /// <summary>
        /// USE VERY CAREFULLY. This doesn't support two point since the distance to target is unknown.
        /// Force the pixel scale for the photostation. 
        /// </summary>
        public Measurement ForcedPixelScale { get; set; } = null;
        /// <summary>
        /// The pixel scale is measured at two points.
        /// </summary>
        public bool UsingTwoPointPixelScale { get; set; }
        /// <summary>
        /// Has no setter, so Json.NET skips this value when deserializing and writes it out as
        /// true.
        /// </summary>
        public bool UsingFuturePixelScale { get => true; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool DistortionCorrectionAvailable => true;

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool LightingCorrectionAvailable => true;

        /// <summary>
        /// The photostation measures against a grid.
        /// </summary>
        public bool UsingGrid { get; set; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool ManufacturingMode { get; set; }

        /// <summary>
        /// Deprecated, do not use. Kept for backwards deserialization compatibility. 
        /// </summary>
        public bool ScanBarcodeFirst { get; set; }

        public bool HardwareTriggerPhoto { get; set; }
        public bool HideProperties { get; set; }
        public bool AllowPropertyEditing { get; set; }
        /// <summary>
        /// Not clamped here; any int read from JSON is kept.
        /// </summary>
        public int HardwareTriggerPhotoDelay { get; set; }
        public int HardwareTriggerResetDelay { get; set; }
        public bool ExtractViaCrop { get; set; }
        /// <summary>
        /// Read and written directly by Photostation.DotSpacingMeasurement through the raw Settings
        /// JSON.
        /// </summary>
        public float DotSpacing { get; set; }
        public string AutomaticNamingDirectory { get; set; }

        /// <summary>
        /// If true, use the Kinect sensor instead of the webcam.
        /// </summary>
        public bool UseKinect { get; set; }

        /// <summary>
        /// If true, rotate the photostation. False for a fixed stage.
        /// </summary>
        public bool RotatingPhotostation { get; set; }

        /// <summary>
        /// If true, the slabs will not be rotated.
        /// If false, the slab will be rotated prior to sending to the controller.
        /// </summary>
        public bool AxisAlignSlabs { get; set; }
        public bool RotatedCamera { get; set; }
        public string Camera { get; set; }
       
        public int Threshold { get; set; }

        /// <summary>
        /// Initialized so that older JSON without this field yields an empty Measurement rather
        /// than null.
        /// </summary>
        public Measurement GapCloseRadius { get; set; } = new Measurement();
        /// <summary>
        /// System.Drawing.Point is a struct, so a missing corner defaults to (0,0).
        /// </summary>
        public Point LowerLeft { get; set; }
        public Point LowerRight { get; set; }
        public Point UpperLeft { get; set; }
        public Point UpperRight { get; set; }

        public bool IgnoreBackgroundTargetShift { get; set; }
        public bool IgnoreBackgroundTargetLighting { get; set; }

        /// <summary>
        /// Defaults to an empty Measurement when the value is missing from stored JSON.
        /// </summary>
        public Measurement BackgroundTargetShiftTolerance { get; set; } = new Measurement();
        public int BackgroundTargetLightingTolerance { get; set; }

        /// <summary>
        /// Older settings without this field fall back to PhotostationChanged.
        /// </summary>
        public DeduplicationModes DeduplicationMode { get; set; } = DeduplicationModes.PhotostationChanged;

        /// <summary>
        /// Returns false when the left corners are on the wrong side of the lower-right corner or
        /// of each other. The upper-right point is not checked.
        /// </summary>
        public bool CropBoundaryValid()
        {
            if (LowerLeft.X > LowerRight.X) return false;
            // In image coordinates Y grows downward, so a lower corner must have a Y no smaller
            // than the upper corner's. Only the left edge and the bottom edge are checked.
            if (LowerLeft.Y < UpperLeft.Y) return false;
            return true;
        }
    }
}
