using System.Collections.Generic;
using System.Drawing;
using GarviZo;
using Imaging;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class ImagingGridRecognitionTests
    {
        // white 5x5 dots on black along y = 18..22, one of the row (x = 70) missing, and a 2x2 speck
        private static GridRecognition MadeRow()
        {
            var bitmap = new Bitmap(120, 40);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Black);
                foreach (int x in new[] { 10, 30, 50, 90 })
                    graphics.FillRectangle(Brushes.White, x, 18, 5, 5);
                graphics.FillRectangle(Brushes.White, 105, 19, 2, 2);
            }
            return new GridRecognition(new EditableBitmap(bitmap), null, true, false);
        }

        private static BasicLine Across => new BasicLine(new BasicPoint(0, 20), new BasicPoint(115, 20));

        [Fact]
        public void ScanningALineFindsTheDotsItCrosses()
        {
            var points = new List<PointF>();
            var rects = new List<Rectangle>();

            MadeRow().ScanDotsOnLine(Across, points, rects);

            Assert.Equal(new[] { 12f, 32f, 52f, 92f, 105.5f }, points.ConvertAll(p => p.X));
            Assert.All(points, p => Assert.True(p.Y >= 19.5f && p.Y <= 20));
            Assert.Equal(new Rectangle(10, 18, 5, 5), rects[0]);
        }

        [Fact]
        public void SizeFilterGuessesAndLineEnds()
        {
            var grid = MadeRow();

            // the size most dots share drops the speck; the gap of two pitches gets one guess
            var points = new List<PointF>();
            var rects = new List<Rectangle>();
            grid.ScanDotsOnLine(Across, points, rects, insertMissingGuesses: true, targetSizeTolerancePercent: 20);
            Assert.Equal(new[] { 12f, 32f, 52f, 72f, 92f }, points.ConvertAll(p => p.X));
            Assert.Equal(Rectangle.Empty, rects[3]);

            // the line's ends are added around the dots
            points.Clear();
            rects.Clear();
            grid.ScanDotsOnLine(new BasicLine(new BasicPoint(0, 5), new BasicPoint(115, 5)), points, rects, addLineStartEnd: true);
            Assert.Equal(new[] { new PointF(0, 5), new PointF(115, 5) }, points);
        }

        [Fact]
        public void WarpWithoutATargetHandsBackTheImageItMakes()
        {
            var source = new EditableBitmap(10, 10);
            source.Fill(Color.Red);
            var identity = Shift(0, 0);
            var warped = HomographyFilter.HomographyTransform(null, identity, source);
            Assert.Equal(Color.Red.ToArgb(), warped.GetPixel(5, 5).ToArgb());
        }

        private static FenreLor.Homography Shift(double x, double y) => new FenreLor.Homography(new double[,] { { 1, 0, x }, { 0, 1, y }, { 0, 0, 1 } });

        [Fact]
        public void WarpMovesTheImageByTheHomography()
        {
            var source = new EditableBitmap(10, 10);
            source.Fill(Color.Red);

            // moved down and right: the image made starts at (4, 4), so source (0, 0) lands on (1, 1)
            var right = HomographyFilter.HomographyTransform(null, Shift(5, 5), source);
            Assert.Equal(Color.Red.ToArgb(), right.GetPixel(1, 1).ToArgb());

            // moved up and left: the image made starts at (-4, -4) and holds the source's far corner
            var left = HomographyFilter.HomographyTransform(null, Shift(-3, -3), source);
            Assert.Equal(14, left.Width);
            Assert.Equal(Color.Red.ToArgb(), left.GetPixel(10, 10).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), left.GetPixel(1, 1).ToArgb());

            // in place: a red pixel at column 5 moves 3 to the left
            var row = new EditableBitmap(10, 1);
            row.Fill(Color.White);
            row.SetPixel(5, 0, Color.Red);
            row.HomographyTransform(Shift(-3, 0));
            Assert.Equal(Color.Red.ToArgb(), row.GetPixel(2, 0).ToArgb());
        }

        [Fact]
        public void InPlaceWarpWritesAScopeAtItsOwnColumns()
        {
            // the shift sends every scope pixel off the image, so the scope's pixels turn blue
            var image = new EditableBitmap(10, 2);
            var shift = Shift(100, 0);
            image.HomographyTransform(shift, scopes: new List<Rectangle> { new Rectangle(5, 0, 3, 1) });
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(5, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), image.GetPixel(0, 0).ToArgb());
        }
    }
}
