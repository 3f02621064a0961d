/*
 * Holds a calibration-based map image and picks display colors for exposure statuses. The
 * constructor hands its inputs to Load, MapImage exposes the image, and Dispose only marks the
 * instance as disposed.
 */
using System;
using System.Drawing;
using Imaging;
using FenreLor.Extensions;
using static FenreLor.Grid;

namespace GarteLio
{
    public sealed partial class LightMap : IDisposable
    {
        #region Private Properties

        /// <summary>
        /// Fixed palette shared by all instances.
        /// </summary>
        private static readonly Color RED         = Color.Red;
        private static readonly Color ORANGE      = Color.Orange;
        private static readonly Color YELLOW      = Color.Yellow;
        private static readonly Color LIGHTGREEN  = Color.FromArgb(0, 255, 0);
        private static readonly Color GREEN       = Color.FromArgb(0, 232, 0);
        private static readonly Color CYAN        = Color.FromArgb(0, 255, 255);
        private static readonly Color LIGHTVIOLET = Color.FromArgb(190, 85, 212);
        private static readonly Color VIOLET      = Color.FromArgb(0, 0, 168);
        #endregion

        #region Public Methods

        public LightMap(CalibrationData2 calibrationSource, EditableBitmap undistortedImage = null)
        {
            Load(calibrationSource, undistortedImage);
        }

        /// <summary>
        /// The start color is Black, or Gray for GrayedOut. The end color is the single-argument
        /// status color, or Gray again for GrayedOut. The fraction is t scaled by 1.1 and capped at
        /// 1: t = 0.5 gives 0.55, and any t from about 0.91 upward gives 1.
        /// </summary>
        public static Color GetStatusColor(ExposureStatus itemStatus, double t)
        {
            return (itemStatus == ExposureStatus.GrayedOut ? Color.Gray : Color.Black).InterpolateBetween(itemStatus == ExposureStatus.GrayedOut ? Color.Gray : GetStatusColor(itemStatus), Math.Min(t * 1.1, 1.0));
        }

        public EditableBitmap MapImage => image;

        public bool           Disposed => disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A second call returns at the flag check, so Dispose can be called more than once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }

        #endregion

        #region Private Fields

        private int              width;
        private CalibrationData2 calibration;
        private int              height;

#pragma warning disable CA2213 // Disposable fields should be disposed
        private EditableBitmap  image;
#pragma warning restore CA2213 // Disposable fields should be disposed

        private bool          disposed;
        #endregion
    }
}
