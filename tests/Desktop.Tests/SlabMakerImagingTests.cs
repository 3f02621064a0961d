using System.Drawing;
using System.Linq;
using GarviZo.Unit;
using Imaging;
using Xunit;

namespace Desktop.Tests
{
    public class SlabMakerImagingTests
    {
        private static EditableBitmap Row(params int[] greys)
        {
            var image = new EditableBitmap(greys.Length, 1);
            for (int x = 0; x < greys.Length; x++)
                image.SetPixel(x, 0, Color.FromArgb(greys[x], greys[x], greys[x]));
            return image;
        }

        [Fact]
        public void BlurAndMedianAverageAndRankTheNeighbourhood()
        {
            var blurred = Row(0, 0, 90, 0, 0);
            blurred.BoxBlurHorizontal(1);
            Assert.Equal(new[] { 0, 30, 30, 30, 0 }, new[] { 0, 1, 2, 3, 4 }.Select(x => (int)blurred.GetPixel(x, 0).R));

            var edge = Row(60, 0, 0);       // at the edge only the pixels there are averaged
            edge.BoxBlurHorizontal(1);
            Assert.Equal(30, edge.GetPixel(0, 0).R);

            var salted = Row(10, 10, 250, 10, 10);
            salted.Median(1);
            Assert.Equal(10, salted.GetPixel(2, 0).R);
        }

        [Fact]
        public void DesaturateMovesTowardsGreyByThePercentage()
        {
            var image = new EditableBitmap(1, 1);
            image.SetPixel(0, 0, Color.FromArgb(200, 100, 50));
            var half = image.Clone();
            half.Desaturate(50);
            image.Desaturate(100);
            int grey = 124;                 // its luma: 0.299 R + 0.587 G + 0.114 B
            Assert.Equal(Color.FromArgb(grey, grey, grey), image.GetPixel(0, 0));
            Assert.InRange(half.GetPixel(0, 0).R, (200 + grey) / 2 - 1, (200 + grey) / 2 + 1);
        }

        [Fact]
        public void TheGammaTableFollowsTheSRGBCurve()
        {
            Assert.Equal(0, GammaLUT.Linear12ToSRGB8Value(0));
            Assert.Equal(255, GammaLUT.Linear12ToSRGB8Value(4095));
            Assert.Equal(255, GammaLUT.Linear12ToSRGB8Value(5000));
            Assert.Equal(188, GammaLUT.LinearToSRGB8(0.5f));
            Assert.Equal(3, GammaLUT.LinearToSRGB8(0.001f));      // the straight part near black: 12.92 x
        }

        [Fact]
        public void UnsharpMaskSteepensAnEdgeAndLeavesFlatAreas()
        {
            var kernel = UnsharpMask.BuildKernel(5, 1);
            Assert.Equal(1, System.Linq.Enumerable.Sum(kernel), 9);
            Assert.True(kernel[2] > kernel[1] && kernel[1] == kernel[3]);

            var sharpened = UnsharpMask.ProcessImage(Row(50, 50, 50, 50, 150, 150, 150, 150), 1, new TParameter(100));
            Assert.Equal(50, sharpened.GetPixel(0, 0).R);
            Assert.True(sharpened.GetPixel(3, 0).R < 50);
            Assert.True(sharpened.GetPixel(4, 0).R > 150);
        }

        [Fact]
        public void SumTablesCountRectangles()
        {
            var image = new EditableBitmap(4, 3);
            image.Fill(Color.Black);
            image.SetPixel(1, 1, Color.White);
            image.SetPixel(2, 1, Color.White);
            image.SetPixel(2, 2, Color.White);
            var bits = new SumTable(new BitImage(image));
            Assert.Equal(3, bits.Count(1, 1, 2));
            Assert.Equal(1, bits.Count(2, 2, 2, 1));
            var grey = new SumTableGrayscale(image);
            Assert.Equal(191, grey.HistogramRect(1, 1, 2, 2));      // the mean, rounded: 3/4 of 255
            Assert.Equal(64, grey.Histogram(0, 0, 2));
        }
            [Fact]
        public void TheCorrectionEngineCalibratesAPhotoOnItsOwnTask()
        {
            var photo = new Bitmap(400, 200);
            photo.SetResolution(200, 200);
            using (var engine = new GarteLio.EngineModels.ImageCorrectionEngine(new EditableBitmap(photo), new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0), false, false))
            {
                var corrected = engine.StartCorrection().Result;
                Assert.True(engine.CorrectionDone);
                Assert.Equal(200, corrected.Width);
                Assert.Equal(100, corrected.DpiX, 3);
                Assert.False(engine.HasErrors);
            }
        }
            [Fact]
        public void BrightnessFollowsItsToneTables()
        {
            // 10 of 255 is the first knot: full brightening takes it to 19, full darkening to 6
            var brighter = Row(10, 128, 255);
            brighter.Brightness(100);
            var darker = Row(10, 128, 255);
            darker.Brightness(-100, true);
            var same = Row(10, 128, 255);
            same.Brightness(0);
            Assert.Equal(new[] { 19, 6, 10 }, new[] { brighter, darker, same }.Select(image => (int)image.GetPixel(0, 0).R));
            Assert.True(brighter.GetPixel(1, 0).R > 128 && darker.GetPixel(1, 0).R < 128);
            Assert.Equal(255, darker.GetPixel(2, 0).R);
        }
            [Fact]
        public void TheDeltaEMaskKeepsTheSlabAndRejectsItsShadow()
        {
            // the empty table, and the table with a red slab (columns 2-5) and a grey shadow (columns 8-11)
            var reference = new SkiaSharp.SKBitmap(14, 8);
            var target = new SkiaSharp.SKBitmap(14, 8);
            for (int y = 0; y < 8; y++)
                for (int x = 0; x < 14; x++)
                {
                    reference.SetPixel(x, y, new SkiaSharp.SKColor(200, 200, 200));
                    target.SetPixel(x, y, x >= 2 && x <= 5 ? new SkiaSharp.SKColor(180, 40, 30) : x >= 8 && x <= 11 ? new SkiaSharp.SKColor(120, 120, 120) : new SkiaSharp.SKColor(200, 200, 200));
                }
            var generator = DeltaEMaskGeneratorOpenCL.Instance;
            Assert.False(generator.IsAvailable);                      // no OpenCL device: the CPU makes the mask
            Assert.NotNull(generator.InitializationError);
            BitImage mask = generator.CreateMask(reference, 0, target, 0);
            Assert.True(mask[3, 4] && mask[5, 4]);
            Assert.False(mask[9, 4] || mask[0, 4] || mask[13, 4]);
            Assert.True(DeltaEMaskGenerator.CreateMask(reference, 0, target, 0, rejectShadows: false)[9, 4]);
            Assert.False(DeltaEMaskGenerator.CreateMask(reference, 0, target, 0, threshold: 100)[3, 4]);

            // 12-bit linear images are encoded as sRGB before they are compared
            var empty12 = new Image12(6, 4);
            var slab12 = new Image12(6, 4);
            for (int i = 0; i < 24; i++)
            {
                empty12.SetPixel(i % 6, i / 6, 2000, 2000, 2000);
                slab12.SetPixel(i % 6, i / 6, i % 6 < 3 ? (ushort)3000 : (ushort)2000, i % 6 < 3 ? (ushort)300 : (ushort)2000, i % 6 < 3 ? (ushort)200 : (ushort)2000);
            }
            BitImage mask12 = generator.CreateMaskFromImage12(empty12, 0, slab12, 0, refBlurRadius: 0);
            Assert.True(mask12[1, 2]);
            Assert.False(mask12[4, 2]);
        }
            [Fact]
        public void ABlobIsFoundNearItsSeedWhenItHasTheExpectedSize()
        {
            var bitmap = new Bitmap(60, 60);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, 20, 30, 10, 10);      // the target, centre (24.5, 34.5)
                graphics.FillRectangle(Brushes.Black, 45, 5, 30, 4);        // a bar, too long to be one
            }
            var image = new EditableBitmap(bitmap);
            var rect = Rectangle.Empty;
            PointF centre = image.FindBlobCenter(new Point(22, 33), 30, ref rect);
            Assert.Equal(new PointF(24.5f, 34.5f), centre);
            Assert.Equal(new Rectangle(20, 30, 10, 10), rect);
            Assert.Equal(PointF.Empty, image.FindBlobCenter(new Point(22, 33), 30, ref rect, targetSize: 20, targetSizeTolerancePercent: 10));
            Assert.Equal(PointF.Empty, image.FindBlobCenter(new Point(50, 6), 20, ref rect));
            Assert.Equal(Rectangle.Empty, rect);
        }
            [Fact]
        public void A12BitImageKeepsItsSamplesThroughATiff()
        {
            var image = new Image12(3, 2);
            image.SetPixel(2, 1, 4095, 2048, 1);
            image.SetPixelFloat(0, 0, new[] { 0.5f, 2f, -1f });      // floats are 0..1, clamped
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".tif");
            try
            {
                image.SaveToTiff(file);
                var loaded = Image12.LoadFromTiff(file);
                loaded.GetPixel(2, 1, out ushort r, out ushort g, out ushort b);
                Assert.Equal(new[] { 4095, 2048, 1 }, new[] { (int)r, g, b });
                var rgb = new float[3];
                loaded.GetPixelFloat(0, 0, rgb);
                Assert.Equal(new[] { 2048 / 4095f, 1f, 0f }, rgb);
                Assert.Equal(3 * 3 * 2 * 2, loaded.MemoryUsageBytes);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
            [Fact]
        public void SyntheticLensAndLightingDistortTheWayTheyAreNamed()
        {
            var grey = new EditableBitmap(21, 11);
            grey.Fill(Color.FromArgb(200, 200, 200));
            var lit = grey.ApplyLineScannerLighting(0.2f, 0, bandingStrength: 0);
            Assert.Equal(200, lit.GetPixel(10, 5).R);                       // the middle of the line keeps its light
            Assert.Equal(160, lit.GetPixel(0, 5).R);                        // the ends lose a fifth
            Assert.Equal(lit.GetPixel(0, 5), lit.GetPixel(20, 0));

            var marked = new EditableBitmap(40, 21);
            marked.Fill(Color.White);
            marked.SetPixel(19, 10, Color.Black);                           // at the edge of the left camera's half
            var barrel = marked.ApplyTwoCameraBarrelDistortion();
            Assert.Equal(Color.White.ToArgb(), barrel.GetPixel(19, 10).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), barrel.GetPixel(18, 10).ToArgb());   // the lens pulls it inwards
        }
            [Fact]
        public void PerspectiveCorrectionMovesPixelsByTheHomographyWithinItsScopes()
        {
            var image = new EditableBitmap(20, 20);
            image.Fill(Color.Gray);
            image.SetPixel(5, 5, Color.Red);
            var shift = new FenreLor.Homography(new double[,] { { 1, 0, 3 }, { 0, 1, 2 }, { 0, 0, 1 } });
            var corrected = LensCorrect.CorrectPerspectiveDistortion(image, shift, null);
            Assert.Equal(Color.Red.ToArgb(), corrected.GetPixel(8, 7).ToArgb());
            Assert.Equal(Color.White.ToArgb(), corrected.GetPixel(1, 1).ToArgb());     // nothing maps there
            var scoped = LensCorrect.CorrectPerspectiveDistortion(image, shift, null, new System.Collections.Generic.List<Rectangle> { new Rectangle(10, 10, 50, 50) });
            Assert.Equal(Color.White.ToArgb(), scoped.GetPixel(8, 7).ToArgb());
            Assert.Equal(Color.Gray.ToArgb(), scoped.GetPixel(15, 15).ToArgb());
        }
    }
}
