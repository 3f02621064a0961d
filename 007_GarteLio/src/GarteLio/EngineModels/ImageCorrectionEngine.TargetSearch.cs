using Imaging;
using GarviZo;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace GarteLio.EngineModels
{
    /// <summary>
    /// The background-target search on an image that needs no correction.
    /// </summary>
    public partial class ImageCorrectionEngine
    {
        private bool ignoreLighting;

        /// <summary>
        /// An engine that only searches targets in CurrentSource, at PixelScale.
        /// </summary>
        public ImageCorrectionEngine(bool ignoreLighting)
        {
            this.ignoreLighting = ignoreLighting;
            cts = new CancellationTokenSource();
        }

        public ValtaVel.MillimetersPerPixel PixelScale { get; set; }

        /// <summary>
        /// The image the targets are searched in.
        /// </summary>
        public EditableBitmap CurrentSource { get; set; }

        /// <summary>
        /// Looks for each target within an inch of its expected place; a found target gets its
        /// detected place and is analyzed, a missing one keeps no detected place.
        /// </summary>
        public void SearchBackgroundTargets(List<BackgroundTargetGeometry> targets)
        {
            int window = (int)(2 * GarviZo.Unit.Units.inchtomm / PixelScale.MillimetersPerPixelScalar);
            foreach (BackgroundTargetGeometry target in targets)
            {
                PointF expected = target.ReferenceLocation.ToPointF();
                TargetConfirmationReport report = TargetHelper.ConfirmTargetLocation(CurrentSource, null, expected, out PointF found, window);
                target.PixelScale = PixelScale;
                if (report.Successful)
                {
                    target.DetectedLocation = new BasicPoint(found.X, found.Y);
                    target.Analyze(255, CurrentSource, expected, found, window, ignoreLighting);
                }
            }
        }

        /// <summary>
        /// Tells the views that the source image (and the targets on it) changed.
        /// </summary>
        public void RefreshSourceBitmap()
        {
            RaisePropertyChanged(nameof(CurrentSource));
        }

        /// <summary>
        /// Checks the calibration's targets on the image and keeps the places of those it finds.
        /// </summary>
        private void ProcessKnownBackgroundTargets(EditableBitmap image, float progress, CancellationToken token)
        {
            OnUpdateStatus?.Invoke((int)progress, image, "Looking for the background targets...");
            foundTargets = new List<PointF>();
            foreach (CalibrationData2.CalibrationTarget target in calibration.Targets)
            {
                token.ThrowIfCancellationRequested();
                if (TargetHelper.ConfirmTargetLocation(image, target, target.TargetLocation, out PointF found).Successful)
                {
                    foundTargets.Add(found);
                }
            }
        }
    }
}
