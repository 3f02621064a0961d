using System.Drawing;
using GarviZo.Unit;
using Imaging;
using Xunit;

namespace Desktop.Tests
{
    public class ImagingCornerAndFilterRulesTests
    {
        // white 5x5 dots, 4 across and 3 down at a 20-pixel pitch, their centres from (42, 32)
        private static EditableBitmap DotGrid()
        {
            var bitmap = new Bitmap(200, 150);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Black);
                for (int row = 0; row < 3; ++row)
                    for (int column = 0; column < 4; ++column)
                        graphics.FillRectangle(Brushes.White, 40 + 20 * column, 30 + 20 * row, 5, 5);
            }
            return new EditableBitmap(bitmap);
        }

        [Fact]
        public void GridCornersAreTheDotsNearestTheImageCornersAndThePitchGivesThePixelSize()
        {
            var grid = new GridRecognition(DotGrid(), new Millimeter(5), true, false);
            grid.FindCorners().Wait();

            Assert.Equal(new[] { new PointF(42, 32), new PointF(102, 32), new PointF(102, 72), new PointF(42, 72) }, grid.Corners);
            Assert.Equal(0.25, grid.PixelScale.MillimetersPerPixelX, 3);
            Assert.Equal(0.25, grid.PixelScale.MillimetersPerPixelY, 3);
            Assert.False(grid.FindingCorners);

            // a single row keeps the first dot from the top as both left corners
            grid = new GridRecognition(DotGrid(), new Millimeter(5), true, false) { IsSingleRow = true };
            grid.FindCorners().Wait();
            Assert.Equal(grid.Corners[0], grid.Corners[3]);
            Assert.Equal(new PointF(42, 32), grid.Corners[0]);
            Assert.Equal(grid.Corners[1], grid.Corners[2]);
        }
    
        [Fact]
        public void AnArUcoMarkerIsASquareDarkAreaWithLightCellsInside()
        {
            var bitmap = new Bitmap(200, 120);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, 20, 20, 40, 40);     // the marker, one light cell
                graphics.FillRectangle(Brushes.White, 35, 35, 10, 10);
                graphics.FillRectangle(Brushes.Black, 100, 20, 30, 30);    // solid: no cells
                graphics.FillRectangle(Brushes.Black, 100, 80, 90, 20);    // too long for its height
                graphics.FillRectangle(Brushes.Black, 5, 100, 6, 6);       // too small
            }
            var image = new EditableBitmap(bitmap);

            Assert.Equal(new[] { new PointF(39.5f, 39.5f) }, ArUcoFiducialTargetDetect.Search(image));
            Assert.Equal(new[] { new PointF(19.75f, 19.75f) }, ArUcoFiducialTargetDetect.Search(image, new ValtaVel.MillimetersPerPixel(0.5)));
        }
    
        [Fact]
        public void AJpegOverItsDiskSizeTakesTheHighestQualityThatFits()
        {
            var noise = new EditableBitmap(120, 120);
            var random = new System.Random(4);
            for (int y = 0; y < 120; y++)
                for (int x = 0; x < 120; x++)
                    noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            long best = ImageOptimizer.FromBitmap(noise, 100, int.MaxValue).DiskSize;

            var optimizer = ImageOptimizer.FromBitmap(noise, 100, best / 2);
            optimizer.Quality = 99;
            Assert.InRange(optimizer.DiskSize, 1, best / 2);
            Assert.InRange(optimizer.Quality, 1, 99);
            Assert.Equal(ImageOptimizer.Dependency.MaxDiskSize, optimizer.InitDependency);

            // limited in size: the longer side at most the width given, then small enough to fit
            optimizer = ImageOptimizer.FromBitmap(noise, 90, 0);
            optimizer.Width = 50;
            optimizer.JPGSizeLimited = true;
            Assert.Equal(50, optimizer.Optimized.Width);
            optimizer.MaxDiskSize = 1500;
            optimizer.Quality = 80;
            Assert.InRange(optimizer.Optimized.Width, 1, 49);
            Assert.InRange(optimizer.DiskSize, 1, 1500);
        }
    
        [Fact]
        public void A12BitImageReadsATiffOfSeparatePlanes()
        {
            string path = System.IO.Path.GetTempFileName();
            using (var tiff = BitMiracle.LibTiff.Classic.Tiff.Open(path, "w"))
            {
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGEWIDTH, 2);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGELENGTH, 1);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.SAMPLESPERPIXEL, 3);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.BITSPERSAMPLE, 8);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.PHOTOMETRIC, BitMiracle.LibTiff.Classic.Photometric.RGB);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.PLANARCONFIG, BitMiracle.LibTiff.Classic.PlanarConfig.SEPARATE);
                tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.ROWSPERSTRIP, 1);
                tiff.WriteScanline(new byte[] { 255, 0 }, 0, 0);
                tiff.WriteScanline(new byte[] { 0, 128 }, 0, 1);
                tiff.WriteScanline(new byte[] { 16, 32 }, 0, 2);
            }
            Image12 image = Image12.LoadFromTiff(path);
            System.IO.File.Delete(path);

            Assert.Equal(new ushort[] { 4080, 0 }, image.Red);
            Assert.Equal(new ushort[] { 0, 2048 }, image.Green);
            Assert.Equal(new ushort[] { 256, 512 }, image.Blue);
        }
    
        [Fact]
        public void APreconditioningPhotoIsCroppedOnlyWhenItsConditioningRangeLeavesPartOfItOutside()
        {
            int CorrectedWidth()
            {
                var photo = new Bitmap(400, 200);
                photo.SetResolution(200, 200);
                var calibration = new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0) { FileType = GarteLio.SlabFileType.Preconditioning };
                using (var engine = new GarteLio.EngineModels.ImageCorrectionEngine(new EditableBitmap(photo), calibration, false, false))
                    return engine.StartCorrection().Result.Width;
            }

            Assert.Equal(200, CorrectedWidth());
            var whole = GarteLio.CalibrationData2.RangeOutsideSlabConditioningTarget;
            try
            {
                GarteLio.CalibrationData2.RangeOutsideSlabConditioningTarget = new GarteLio.CalibrationData2.TargetArea
                {
                    TopLeft = new GarviZo.BasicPoint(0.25, 0.25), TopRight = new GarviZo.BasicPoint(0.75, 0.25),
                    BottomRight = new GarviZo.BasicPoint(0.75, 0.75), BottomLeft = new GarviZo.BasicPoint(0.25, 0.75)
                };
                Assert.InRange(CorrectedWidth(), 1, 199);
            }
            finally
            {
                GarteLio.CalibrationData2.RangeOutsideSlabConditioningTarget = whole;
            }
        }

        [Fact]
        public void APreconditioningPhotoIgnoringItsCropMaskIsCroppedToItsFourTargetPointsOnEveryRun()
        {
            var targets = GarteLio.CalibrationData2.AddTargetPoints;
            try
            {
                GarteLio.CalibrationData2.AddTargetPoints = new System.Collections.Generic.List<GarviZo.BasicPointSerialized>
                {
                    new GarviZo.BasicPoint(0.25, 0.75), new GarviZo.BasicPoint(0.75, 0.25), new GarviZo.BasicPoint(0.25, 0.25), new GarviZo.BasicPoint(0.75, 0.75)
                };
                for (int run = 0; run < 3; ++run)
                {
                    var photo = new Bitmap(400, 200);
                    photo.SetResolution(200, 200);
                    var calibration = new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0) { FileType = GarteLio.SlabFileType.Preconditioning, IgnoreCropPhotoMask = true };
                    using (var engine = new GarteLio.EngineModels.ImageCorrectionEngine(new EditableBitmap(photo), calibration, false, false))
                    {
                        var cropped = engine.StartCorrection().Result;
                        Assert.Equal(new Size(100, 50), new Size(cropped.Width, cropped.Height));
                    }
                }
            }
            finally
            {
                GarteLio.CalibrationData2.AddTargetPoints = targets;
            }
        }
    }
}
