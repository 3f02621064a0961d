using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using GarviZo;
using GarviZo.Unit;
using Imaging;
using PelleVio;
using PririRen;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class SlabFoundationTests
    {
        private static List<BasicPoint> Square(double size)
        {
            return new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(size, 0), new BasicPoint(size, size), new BasicPoint(0, size) };
        }

        [Fact]
        public void CurrencyParsesAmountsAndCountsCents()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                Assert.True(Currency.TryParse("$1,234.565", out Currency amount));
                Assert.Equal(123457, amount.Cents);
                Assert.False(Currency.TryParse("twelve", out Currency none));
                Assert.Null(none);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UsableAreasGrowMeasureAndRoundTripAsText()
        {
            var clockwise = Square(10);
            clockwise.Reverse();
            foreach (var areas in new[] { new BasicL2D(new List<List<BasicPoint>> { Square(10) }), new BasicL2D(new List<List<BasicPoint>> { clockwise }) })
            {
                var grown = areas.ExpandedOutlines(1);
                Assert.Equal(144, grown.Area, 6);
                Assert.Equal(-1, grown.BoundingBox.MinX, 6);
                Assert.Equal(11, grown.BoundingBox.MaxY, 6);
            }

            var usable = new BasicL2D(new List<List<BasicPoint>> { Square(10), Square(2.5) });
            Assert.Equal(106.25, usable.Area, 6);
            Assert.True(usable.PointInPolygon(new BasicPoint(5, 5)));
            Assert.False(usable.PointInPolygon(new BasicPoint(11, 5)));

            var copy = new BasicL2D();
            copy.SetData(usable.Belongs);
            Assert.Equal(usable.Belongs, copy.Belongs);
            Assert.Equal(2.5, copy.UsableAreas[1][2].y, 6);
        }

        [Fact]
        public void BoxCoversWholePixelsAndGivesItsAxes()
        {
            var box = new BoundingBox(0.5, 1.2, 3.4, 5.0);
            Assert.Equal(new[] { 0, 1, 4, 5 }, new[] { box.MinXInteger, box.MinYInteger, box.MaxXInteger, box.MaxYInteger });
            Assert.Equal(0.5, box.X.LowerBounds, 6);
            Assert.Equal(3.8, box.Y.Size, 6);
        }

        [Fact]
        public void ChecksumsOfBytesAndStreamsAgree()
        {
            var data = Encoding.ASCII.GetBytes("abc");
            Assert.Equal(0x44BC2CF5AD770999UL, PelleVio.Saving.XXHash64.Hash(data));
            Assert.Equal(PelleVio.Saving.XXHash64.Hash(data), PelleVio.Saving.XXHash64.Hash(new MemoryStream(data)));
            Assert.Equal(0x6C40DF5F0B497347UL, Checksums.Hash64(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void MeasurementsShowInTheLargestUnitOfTheirSystem()
        {
            var length = new Measurement(30, UnitSelection.Inch);
            Assert.Equal(2.5, length.inLargestUnitValue(UnitSelection.Inch), 6);
            Assert.Equal("ft", length.inLargestUnitString(UnitSelection.Inch));
            Assert.Equal(1.5, new Measurement(1500, UnitSelection.Millimeter).inLargestUnitValue(UnitSelection.Millimeter), 6);
        }

        [Fact]
        public void CentroidIsTheMeanOfTheOpaquePixelsOffTheBackground()
        {
            var image = new EditableBitmap(4, 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            image.Fill(Color.Transparent);
            image.SetPixel(1, 1, Color.Gray);
            image.SetPixel(3, 1, Color.Gray);
            image.SetPixel(0, 3, image.DefaultBackgroundColor);
            var stats = new Centroider(image).ComputeStatistics();
            Assert.Equal(2.0, stats.CentroidX, 6);
            Assert.Equal(1.0, stats.CentroidY, 6);
            Assert.Equal(Color.FromArgb(255, 255, 60, 0), Operations.SingleSetColorDifferenceAdd(Color.FromArgb(255, 200, 50, 10), Color.FromArgb(255, 100, 10, 0), Color.FromArgb(0, 0, 0, 10)));
        }

        [Fact]
        public void ImageIsSavedOnlyWhenItDiffers()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SlabFoundationTests" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var helper = new FileHelper())
                using (var image = new Bitmap(2, 2))
                {
                    string target = Path.Combine(dir, "calibration.png");
                    Assert.True(helper.SaveIfDifferent(image, target, true, true));
                    var earlier = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    File.SetLastWriteTimeUtc(target, earlier);
                    Assert.True(helper.SaveIfDifferent(image, target, true, true));
                    Assert.Equal(earlier, File.GetLastWriteTimeUtc(target));
                }
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }
    }
}
