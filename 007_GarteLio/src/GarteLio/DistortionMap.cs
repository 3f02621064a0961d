using System;

using Imaging;

using GarviZo;

using DrawingColor = System.Drawing.Color;

namespace GarteLio
{
    public sealed partial class DistortionMap : IDisposable
    {
        private EditableBitmap input;
        private CalibrationData2 calibrantionData;
        private int scaleFactor;
        private double extentY;
        private double extentX;
        /// <summary>
        /// The map colours range from red for inverted movement, through orange for barrel and
        /// yellow for no change, to pure green for stretch.
        /// </summary>
        private readonly static DrawingColor invert = DrawingColor.Red;
        private readonly static DrawingColor barrel = DrawingColor.Orange;
        private readonly static DrawingColor noChange = DrawingColor.Yellow;
        private readonly static DrawingColor stretch = DrawingColor.FromArgb(0, 255, 0);


        /// <summary>
        /// The resulting bitmap, which is the original image with the red lattice over it.
        /// </summary>
        public EditableBitmap MapImage { get { return null; } }

        public int ScaleFactor { get { return 0; } }

        public bool Disposed { get { return true; } }


        /// <summary>
        /// Returns a bitmap with a grid superimposed that shows the undistort mapping.
        /// </summary>
        /// <param name="calibrationSource">The calibration data.</param>
        /// <param name="undistortedImage">The image.</param>
        public DistortionMap(CalibrationData2 calibrationSource, EditableBitmap undistortedImage = null)
        {
            // A supplied image is used as it is and the calibration's source file is not read.
            if (undistortedImage != null)
            {
                input = undistortedImage;
                calibrantionData = calibrationSource;

                CreateLatticeMap();
            }
            else
            {
                string path = calibrationSource.SourceImageFileName;

                // The source file only supplies the size and DPI. The map is drawn on a new
                // Pbgra32 bitmap of the same dimensions, and the file's pixels are not copied.
                // temp is never disposed here.
                EditableBitmap temp = new EditableBitmap(path);
                EditableBitmap inputImage = new EditableBitmap(temp.Width,
                                                                temp.Height,
                                                                dpiX: temp.DpiX,
                                                                dpiY: temp.DpiY,
                                                                pixelFormat: System.Windows.Media.PixelFormats.Pbgra32);
                input = inputImage;
                calibrantionData = calibrationSource;

                CreateLatticeMap();
            }
        }

        #region IDispose
        // Flag: Has Dispose already been called?
        bool disposed = false;

        public void Dispose()
        {
        }

        private void Dispose(bool disposing)
        {
        }
        #endregion

        /// <summary>
        /// Returns the color for a map coordinate.
        /// </summary>
        /// <param name="correctedPoint"></param>
        /// <returns></returns>
        private DrawingColor GetMapColor(BasicPoint correctedPoint)
        {
            return default;
        }
    }
}
