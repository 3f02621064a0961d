using System.Drawing;
using System.Linq;
using GarteLio.Calibration.Detection;
using Imaging;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationDotGridTests
    {
        [Fact]
        public void TheDotsOfASkewedGridAreFoundAndMappedBackOntoTheGrid()
        {
            // 9 x 7 dots 60 pixels apart, each row 2 pixels further right and each column 1 pixel
            // lower (a skewed camera), and a larger alignment dot off the grid
            var bitmap = new Bitmap(800, 600);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (int row = 0; row < 7; row++)
                    for (int column = 0; column < 9; column++)
                        graphics.FillEllipse(Brushes.Black, 100 + column * 60 + row * 2 - 5, 80 + row * 60 + column - 5, 11, 11);
                graphics.FillEllipse(Brushes.Black, 20, 20, 25, 25);
            }
            var detector = new ScannerPointDetector(null, 0, null, new EditableBitmap(bitmap), 1);
            detector.DetectAsync(0).Wait();

            Assert.Equal(63, detector.ScannerDots.Count);
            Assert.InRange(detector.ScannerDotWidth, 10, 12);
            Assert.Equal(32.5f, detector.AlignmentDot.X, 0);
            Assert.Equal(0, detector.AlignmentDotReferenceDotIndex);
            Assert.Equal(63, detector.CalibrationDots.Count);
            for (int row = 0; row < 7; row++)
                for (int column = 0; column < 9; column++)
                {
                    var point = detector.CalibrationDots[row * 9 + column];
                    Assert.InRange(point.DistortedLocation.X, 100 + column * 60 + row * 2 - 1, 100 + column * 60 + row * 2 + 1);
                    Assert.InRange(point.CorrectedLocation.X, 100 + column * 60 - 1, 100 + column * 60 + 1);
                    Assert.InRange(point.CorrectedLocation.Y, 80 + row * 60 - 1, 80 + row * 60 + 1);
                }
        }
    }
}
