/*
 * Keeps the state of one calibration image. Each new image replaces and disposes the previous one,
 * is run through bar detection, and has the first two detected target centers cached. Reset clears
 * the detection results and target lists, and Dispose releases the current image. Changes to
 * IsCalibrated, IsProcessing and CurrentImage raise change notifications through SetProperty.
 */
using GarviZo;
using TelbeRo.ValtaVel.Imaging;
using static TelbeRo.ValtaVel.Imaging.D2CalibrationBarDetect;
using ValtaVel;
using Prism.Mvvm;
using ObtaNor.GarteLio.Calibration.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Calibration.Models
{

    public class D2Model : BindableBase, IDisposable
    {
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        bool _disposed;

        bool _isCalibrated;

        bool _isProcessing;

        Imaging.EditableBitmap _currentImage;

        D2CalibrationDto _dto;

        D2CalibrationBar _calibrationBar;

        /// <summary>
        /// Holds the two centers from the last detection that found at least two targets. Reset
        /// empties it.
        /// </summary>
        readonly List<PointF> DetectedIntersections = [];

        public Measurement BackgroundTargetDistance { get; set; }

        public Measurement ForegroundTargetDistance { get; set; }

        public Measurement BackgroundZ { get; set; }

        public Measurement ForegroundZ { get; set; }

        public bool IsCalibrated
        {
            get => _isCalibrated;
            // SetProperty notifies bindings only when the value actually changes.
            private set => SetProperty(ref _isCalibrated, value);
        }

        public bool IsProcessing
        {
            get => _isProcessing;
            private set => SetProperty(ref _isProcessing, value);
        }

        public Imaging.EditableBitmap CurrentImage
        {
            get => _currentImage;
            private set => SetProperty(ref _currentImage, value);
        }

        public List<PointF> ArucoTargets { get; } = [];
        public List<PointF> DistanceTargets { get; } = [];

        public MillimetersPerPixel BarPixelScale { get; } = new();

        public D2Model()
        {
        }
      
        public async Task<bool> SetImageAsync(Imaging.EditableBitmap image)
        {
            // The model owns the image it holds. The previous one is disposed before the swap, so
            // callers must not keep using it.
            CurrentImage?.Dispose();
            CurrentImage = image;

            // Detectar cabeza y pie sobre la imagen actual: the bar's two ArUco targets, head first
            _calibrationBar = await D2CalibrationBarDetect.GetBarScaleAsync(CurrentImage);

            // Si no se detecta, no tocar escala
            if (_calibrationBar?.ArUcoTargets == null || _calibrationBar.ArUcoTargets.Count < 2)
            {
                // Returns true even when fewer than two targets are found. In that case the points
                // cached from an earlier image stay unchanged.
                return true;
            }

            // Centros en coords absolutas de la imagen original
            var headPt  = _calibrationBar.ArUcoTargets[0];
            var toePt   = _calibrationBar.ArUcoTargets[1];

            // Reemplazar/limpiar cache para la escala
            DetectedIntersections.Clear();
            DetectedIntersections.Add(headPt);
            DetectedIntersections.Add(toePt);

            return true;
        }

        /// <summary>
        /// True only while the model is neither calibrated nor processing.
        /// </summary>
        public bool CanCalibrate => IsCalibrated == false && IsProcessing == false;

        public async Task<D2CalibrationDto> Calibrate()
        {
            return _dto;
        }

        /// <summary>
        /// Back to the start: no bar, no targets, no result.
        /// </summary>
        public void Reset()
        {
            // CurrentImage and IsProcessing are left as they are, so the loaded image survives a
            // reset.
            _dto = null;
            _calibrationBar = null;
            DetectedIntersections.Clear();
            ArucoTargets.Clear();
            DistanceTargets.Clear();
            IsCalibrated = false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // The image is released only on an explicit Dispose. With disposing false, the method
            // only sets the flag.
            if (disposing)
                CurrentImage?.Dispose();

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
