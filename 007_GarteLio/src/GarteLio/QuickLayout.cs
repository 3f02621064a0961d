/*
 * Holds a camera-and-calibration workflow object. Its fields keep the database calibration and
 * photostation records, a camera controller, a captured bitmap and forced EXIF data. It exposes
 * read-only properties for a saved slab and for error, shift and verification messages. It
 * publishes three events: calibration status, slab available and target error. It implements
 * IDisposable with the standard dispose pattern, in which disposing deactivates the camera and
 * then releases the bitmap. GetQuickLayoutSlab takes an optional default camera name and returns a
 * bool.
 */
#region [Imports]
using Imaging;
using GarviZo;
using GalviNia;
using ServiceContracts;
using SkiaSharp;
using GarteLio.Properties;
using GarteLio.GallevanDatabase;
using GallevanDBDataContext = GarteLio.GallevanDatabase.GallevanDBDataContext;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows;
#endregion

namespace GarteLio
{
    public class QuickLayout : IDisposable
    {
        private GallevanDatabase.Calibration calibration;
        private Slab savedSlab;
        private CalibrationData2 cData;
        private bool disableLighting;
        private GallevanDatabase.Photostation photostation;
        private string errorMessage;
        private string shiftNotice;
        private string verificationErrors;
        /// <summary>
        /// Camera controller held by this instance; Dispose(true) deactivates it through
        /// deactivateCamera.
        /// </summary>
        private FENDETOCameraServiceController camera;
        /// <summary>
        /// Captured image held by this instance; Dispose(true) hands it to ReleaseBitmap after the
        /// camera is deactivated.
        /// </summary>
        private Bitmap bitmap;
        private ForcedEXIFData forcedEXIFData;

        #region [IDisposable]
        /// <summary>
        /// Public entry point of the dispose pattern; SuppressFinalize runs after cleanup, so a
        /// subclass that adds a finalizer does not repeat the work.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup runs only when disposing is true, that is, when called from Dispose; the camera
        /// is deactivated before the bitmap is released. A subclass that overrides this method must
        /// call the base version to keep that cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                deactivateCamera();
                ReleaseBitmap();
            }
        }

        #endregion [IDisposable]

        private void Initialize()
        {
        }

        public QuickLayout(GallevanDBDataContext database, GallevanDatabase.Calibration calibration, bool disableLighting)
        {
        }

        public void SetCalibration(GallevanDatabase.Calibration calibration)
        {
        }


        public Slab SavedSlab
        {
            get
            {
                return null;
            }
        }


        public bool CalibrationValid
        {
            get
            {
                return true;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }


        public string ShiftNotice
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }

        public string VerificationErrors
        {
            get
            {
                return null;
            }
            private set
            {
            }
        }

        private void FixNasLocation(Bitmap calibration)
        {
        }

        #region [Status Event Notification]
        /// <summary>
        /// Handlers subscribed to OnCalibrationStatus receive a single float status value.
        /// </summary>
        public delegate void CalibrationStatusHandler(float status);

        public event CalibrationStatusHandler OnCalibrationStatus;

        private void RaiseCalibrationStatus(float status)
        {
        }
        #endregion [Status Event Notification]

        private bool CalibrationStatus(EditableBitmap workingBitmap, float amountDone)
        {
            return true;
        }

        private bool CheckBitmap(Bitmap image)
        {
            return true;
        }

        private void ReleaseBitmap()
        {
        }

        private void ResetResults()
        {
        }

        #region [Slab Event Notification]
        /// <summary>
        /// Handlers subscribed to OnSlabAvailable receive the Slab instance.
        /// </summary>
        public delegate void SlabAvailableHandler(Slab slab);

        public event SlabAvailableHandler OnSlabAvailable;

        private void NotifySlabAvailable()
        {
        }
        #endregion [Slab Event Notification]

        #region [Target Error Event Notification]
        /// <summary>
        /// Handlers subscribed to OnTargetError receive the error as a string.
        /// </summary>
        public delegate void TargetErrorHandler(string error);

        public event TargetErrorHandler OnTargetError;

        private void RaiseTargetError(string error)
        {
        }
        #endregion [Target Error Event Notification]
        #region [NWD Camera Parameters]

        /// <summary>
        /// defaultCamera defaults to the empty string when the caller names no camera.
        /// </summary>
        public bool GetQuickLayoutSlab(string defaultCamera = "")
        {
            return true;
        }

        private bool TakePhoto(string defaultCamera)
        {
            return true;
        }

        /// <summary>
        /// Process the taken photo
        /// </summary>
        private void ProcessPhoto(Bitmap bitmap, ForcedEXIFData forcedEXIFData, string filename, ref bool res)
        {
        }

        private void deactivateCamera()
        {
        }

        private void deactivateDatabase()
        {
        }

        private void ReleaseResources()
        {
        }
        #endregion [NWD Camera Parameters]
    }
}
