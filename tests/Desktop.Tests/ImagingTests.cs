using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Imaging;
using Xunit;

namespace Desktop.Tests
{
    public class ImagingTests
    {
        private static EditableBitmap Grey(int w, int h, int level)
        {
            var bmp = new EditableBitmap(w, h);
            bmp.Fill(Color.FromArgb(level, level, level));
            return bmp;
        }

        [Fact]
        public void PixelsCropAndCopiesKeepTheirPlaces()
        {
            var bmp = new EditableBitmap(4, 3);
            bmp.SetPixel(2, 1, Color.FromArgb(200, 10, 20, 30));
            bmp.SetPixel(7, Color.Red);                       // linear index 7 is (3, 1)
            Assert.Equal(Color.FromArgb(200, 10, 20, 30), bmp.GetPixel(2, 1));
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(3, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.Bitmap.GetPixel(3, 1).ToArgb());   // Bitmap shows the same pixels

            var copy = bmp.Clone();
            copy.SetPixel(2, 1, Color.Blue);
            Assert.Equal(Color.FromArgb(200, 10, 20, 30), bmp.GetPixel(2, 1)); // a clone is independent

            string file = Path.Combine(Path.GetTempPath(), "imaging-test.png");
            bmp.Save(file);                                    // PNG keeps every pixel
            var loaded = new EditableBitmap(file);
            File.Delete(file);
            Assert.Equal(Color.FromArgb(200, 10, 20, 30), loaded.GetPixel(2, 1));
            Assert.Equal(Color.Red.ToArgb(), loaded.ToBitmap().GetPixel(3, 1).ToArgb());

            bmp.Crop(2, 1, 5, 5);                              // clipped to the image: 2 x 2 from (2, 1)
            Assert.Equal(2, bmp.Width);
            Assert.Equal(2, bmp.Height);
            Assert.Equal(Color.FromArgb(200, 10, 20, 30), bmp.GetPixel(0, 0));
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            Assert.False(bmp.ContainsPoint(2, 0));
        }

        [Fact]
        public void FilterLeavesNeutralSettingsAloneAndAppliesTheOthers()
        {
            var source = Grey(5, 5, 100);
            source.SetPixel(2, 2, Color.FromArgb(160, 160, 160));

            // neutral settings: an exact copy, the source untouched
            var same = Filter.BuildEnhanced(source, new Filter());
            Assert.Equal(Color.FromArgb(160, 160, 160), same.GetPixel(2, 2));
            Assert.Equal(Color.FromArgb(100, 100, 100), same.GetPixel(0, 0));

            // brightness adds and caps; contrast spreads around mid-grey
            var brighter = Filter.BuildEnhanced(source, new Filter(brightness: 200));
            Assert.Equal(255, brighter.GetPixel(2, 2).R);
            Assert.Equal(255, brighter.GetPixel(0, 0).R);
            var contrast = Filter.BuildEnhanced(source, new Filter(contrast: 100));
            Assert.Equal(192, contrast.GetPixel(2, 2).R);
            Assert.Equal(72, contrast.GetPixel(0, 0).R);

            // sharpening lifts a bright point above its flat surroundings, which stay
            var sharp = Filter.BuildEnhanced(source, new Filter(sharpness: 4));
            Assert.True(sharp.GetPixel(2, 2).R > 160);
            Assert.Equal(100, sharp.GetPixel(0, 0).R);

            // presence above the neutral value lightens midtones, below darkens them
            Assert.True(Filter.BuildEnhanced(source, new Filter(presence: 16)).GetPixel(0, 0).R > 100);
            Assert.True(Filter.BuildEnhanced(source, new Filter(presence: 6)).GetPixel(0, 0).R < 100);
            Assert.Equal(Color.FromArgb(100, 100, 100), source.GetPixel(0, 0));
        }

        [Fact]
        public void EdgeEnhanceWritesTheChannelsOverItsThreshold()
        {
            var bmp = Grey(3, 3, 0);
            bmp.SetPixel(1, 1, Color.FromArgb(10, 10, 10));
            bmp.EdgeEnhance(50);
            Assert.Equal(Color.FromArgb(90, 90, 90), bmp.GetPixel(1, 1));
        }

        [Fact]
        public void HistogramSplitsFallWithinTheBinThatHoldsThem()
        {
            var histogram = new Histogram();
            histogram.SetBin(100, 50);
            Assert.Equal(100, histogram.MedianGray);
            Assert.Equal(100, histogram.MinGreen90Percent);
        }

        [Fact]
        public void BitImageAndSumTableGiveTheBarDetectionItsColumns()
        {
            var bmp = Grey(3, 4, 200);                         // light background
            bmp.SetPixel(1, 1, Color.Black);                   // a dark line pixel
            bmp.SetPixel(1, 2, Color.FromArgb(100, 100, 100));
            var bits = new BitImage(bmp);
            Assert.True(bits.At(0, 0));
            Assert.False(bits.At(1, 1));                       // dark pixels are clear
            Assert.False(bits[1, 2]);

            var table = new SumTable(bmp, bits);
            Assert.Equal(new[] { 200, 0, 0, 200 }, table.getColResult(1, 0, 3));   // light pixels keep their grey
            Assert.Equal(new[] { 200, 200 }, table.getColResult(2, 2, 3));
            Assert.True(table.InRange(2, 3));
            Assert.False(table.InRange(3, 0));
        }

        [Fact]
        public void EdgeTraceOutlinesTheSlabAndTrimKeepsItsBounds()
        {
            var bmp = Grey(7, 5, 255);
            foreach (var p in new[] { new Point(2, 1), new Point(3, 1), new Point(3, 2), new Point(2, 2), new Point(4, 3) })
                bmp.SetPixel(p.X, p.Y, Color.FromArgb(60, 50, 40));
            bmp.SetPixel(6, 0, Color.FromArgb(252, 252, 252));  // within the tolerance of the white background

            var trace = bmp.CreateEdgeTrace(Color.White, 4);
            Assert.Single(trace);                               // diagonal neighbours join one area
            Assert.Equal(new[] { new Point(2, 1), new Point(3, 1), new Point(3, 2), new Point(4, 3), new Point(3, 2), new Point(2, 2) }, trace[0]); // clockwise; the spur is passed twice

            bmp.TrimByBounds(trace, Color.Red, 2);             // bounds (2,1)-(4,3) grown by 2
            Assert.Equal(new Point(0, -1), new Point(bmp.TrimmingMinx, bmp.TrimmingMiny));
            Assert.Equal(7, bmp.Width);
            Assert.Equal(7, bmp.Height);
            Assert.Equal(Color.FromArgb(60, 50, 40), bmp.GetPixel(2, 2));
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 0).ToArgb());  // above the old image: background
        }

        [Fact]
        public void TracedSlabContourKeepsItsCornersAndTheUsableAreaFitsItsBounds()
        {
            var bmp = Grey(10, 8, 255);
            for (int x = 2; x <= 6; x++)
                for (int y = 1; y <= 4; y++)
                    bmp.SetPixel(x, y, Color.FromArgb(60, 50, 40));

            var contours = FenreLor.Contour.BuildFromBitmap(10, 20, bmp, FenreLor.Contour.AlignToPixelCenters.Centers, Color.White, 4);
            Assert.Single(contours);
            contours[0].Compress();                            // the straight runs keep only their ends
            Assert.Equal(new[] { "12.5,21.5", "16.5,21.5", "16.5,24.5", "12.5,24.5" }, contours[0].points.Select(p => p.x + "," + p.y));
            Assert.True(contours[0].PointInContourHit(new ValtaVel.Pixel<double>(14, 23)));
            Assert.False(contours[0].PointInContourHit(new ValtaVel.Pixel<double>(5, 23)));

            var ring = new List<GarviZo.BasicPoint> { new GarviZo.BasicPoint(0, 0), new GarviZo.BasicPoint(100, 0), new GarviZo.BasicPoint(100, 50), new GarviZo.BasicPoint(0, 50) };
            var usable = new PririRen.BasicL2D(new List<List<GarviZo.BasicPoint>> { ring }, new ValtaVel.MillimetersPerPixel(0.5), 1, 0);
            Assert.Equal(new GarviZo.BasicPoint(1, 1), usable.VCorner[0]);   // the bounds drawn in by 1 mm
            Assert.Equal(98 * 48 / 1e6, usable.AreaOfBounds.Value, 9);
            Assert.Equal(5, new PririRen.BasicL2D(new GarviZo.BasicPoint(5, 5), usable).X1);
        }
    }
}
