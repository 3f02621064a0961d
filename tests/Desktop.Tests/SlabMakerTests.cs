using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using GarteLio;
using GarteLio.Calibration;
using Imaging;
using SlabMaker;
using Xunit;
using Slab = GarteLio.GallevanDatabase.Slab;

namespace Desktop.Tests
{
    public class SlabMakerTests
    {
        // A grey polygon on white at the given dots per inch.
        private static EditableBitmap Picture(int width, int height, float dpi, params PointF[] polygon)
        {
            var bitmap = new Bitmap(width, height);
            bitmap.SetResolution(dpi, dpi);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(Color.FromArgb(100, 100, 100)))
            {
                graphics.Clear(Color.White);
                graphics.FillPolygon(brush, polygon);
            }
            return new EditableBitmap(bitmap);
        }

        private static PointF[] Triangle(float scale) =>
            new[] { new PointF(100 * scale, 100 * scale), new PointF(400 * scale, 100 * scale), new PointF(100 * scale, 400 * scale) };

        private static SlabMakerForm OpenSlabMaker(MainForm mainForm, List<string> handed)
        {
            MainForm.Hasp = new Security();
            mainForm.OpenProduct(new SlabMakerCreator(files => handed.AddRange(files)));
            return (SlabMakerForm)mainForm.ProductControl();
        }

        [Fact]
        public void AStandardPictureBecomesATracedSlabWithItsOriginAtTheCentroidAndGoesToTheLayout()
        {
            var handed = new List<string>();
            using (var mainForm = new MainForm())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, handed);
                Slab slab = form.MakeSlab(Picture(800, 500, 100, Triangle(1)), true);

                // a right triangle of 300 pixels' legs at 0.254 mm: its centroid a third along each leg
                Assert.InRange(slab.Origin.X, 25.0, 25.9);
                Assert.InRange(slab.Origin.Y, 50.4, 51.2);
                Assert.InRange(slab.X.Datum, 76.0, 76.5);
                Assert.InRange(slab.A.Datum, -25.9, -25.0);
                Assert.InRange(slab.Area.Datum, 0.0028, 0.0030);
                Assert.Equal(100, slab.BitmapAverageColorLevel);
                Assert.Same(slab, form.CurrentSlab);
                Assert.Equal(slab.StoragePathExtraData, System.IO.Path.GetFileName(handed.Single()));
            }
        }

        [Fact]
        public void AMadeSlabIsSavedWithItsTraceIntoTheDataFolderAndReadsItBack()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "slabs" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                PublicSettings.SetSingleConnection(new ServiceContracts.GallevanDBDataContext.ConnectionParameters { SlabDataDir = folder });
                using (var mainForm = new MainForm())
                {
                    Slab slab = OpenSlabMaker(mainForm, new List<string>()).MakeSlab(Picture(800, 500, 100, Triangle(1)), true);
                    Assert.True(slab.Save(false, null), slab.SaveErrors);

                    string trace = System.IO.Path.Combine(folder, slab.SlabID + ".trace");
                    Assert.StartsWith("Boundary:\"", System.IO.File.ReadAllLines(trace).Single());
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, slab.StoragePathExtraData + ".slabtributes")));

                    var saved = slab.Trace.Single();
                    slab.Trace = null;
                    Assert.True((bool)typeof(Slab).GetMethod("RestoreTrace", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(slab, null));
                    Assert.Equal(saved.Count, slab.Trace.Single().Count);
                    Assert.All(saved.Zip(slab.Trace.Single(), (a, b) => a.DistanceTo(b)), distance => Assert.InRange(distance, 0, 1e-6));
                }
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void APictureWithNothingOnItMakesNoSlab()
        {
            var handed = new List<string>();
            using (var mainForm = new MainForm())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, handed);
                var blank = new EditableBitmap(400, 300);
                blank.Fill(Color.White);
                Assert.Null(form.MakeSlab(blank, true));
                Assert.Null(form.CurrentSlab);
                Assert.Empty(handed);
            }
        }

        [Fact]
        public void ABitmapFileIsTracedAtItsNinetySixDotsPerInch()
        {
            using (var mainForm = new MainForm())
            using (var file = new System.IO.MemoryStream())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, new List<string>());
                Picture(800, 500, 96, Triangle(1)).Bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
                Slab slab = form.MakeSlab(new EditableBitmap(file.ToArray()), true);

                // legs of 300 pixels at 25.4 / 96 mm
                Assert.InRange(slab.Area.Datum, 0.0031, 0.0032);
            }
        }

        [Fact]
        public void APhotoIsCalibratedToOneHundredDotsPerInchBeforeItIsTraced()
        {
            using (var mainForm = new MainForm())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, new List<string>());
                Slab slab = form.MakeSlab(Picture(1600, 1000, 200, Triangle(2)), false);

                Assert.Equal(0.254, slab.PixelSize.MillimetersPerPixelX, 3);
                Assert.InRange(slab.TrimmedBitmap.Width, 299, 303);
                Assert.InRange(slab.Origin.X, 25.0, 25.9);
            }
        }

        [Fact]
        public void TheCalibratorRefusesAPhotoOfAnotherCameraAndStraightensOnTheScaleTargets()
        {
            var calibration = new CalibrationData2(null, CalibrationData2.Stages.Stage0);
            calibration.RefSpec.Width = 1000;
            calibration.RefSpec.Height = 1000;
            Assert.Null(new Calibrator(calibration, false, false).GetCompleteCalibratedImage(new Bitmap(1600, 1000), null, false, false, out bool successful));
            Assert.False(successful);

            // the top targets 10 pixels apart in height over 400: the photo is turned back level
            CalibrationData2.TopLeftScaleAdjustTarget = new GarviZo.BasicPoint(100, 100);
            CalibrationData2.TopRightScaleAdjustTarget = new GarviZo.BasicPoint(500, 110);
            CalibrationData2.BottomRightScaleAdjustTarget = new GarviZo.BasicPoint(500, 500);
            CalibrationData2.BottomLeftScaleAdjustTarget = new GarviZo.BasicPoint(100, 500);
            try
            {
                var calibrator = new Calibrator(calibration, false, false);
                var photo = new Bitmap(1000, 1000);
                photo.SetResolution(100, 100);
                Assert.NotNull(calibrator.GetCompleteCalibratedImage(photo, null, false, false, out successful));
                Assert.True(successful);
                Assert.Equal(Math.Atan2(10, 400) * 180 / Math.PI, calibrator.RotationAmount.Datum, 6);
                var ignoring = new Calibrator(calibration, true, false);
                ignoring.GetCompleteCalibratedImage(photo, null, false, false, out successful);
                Assert.Equal(0, ignoring.RotationAmount.Datum);
            }
            finally
            {
                CalibrationData2.TopLeftScaleAdjustTarget = new GarviZo.BasicPoint();
                CalibrationData2.TopRightScaleAdjustTarget = new GarviZo.BasicPoint();
                CalibrationData2.BottomRightScaleAdjustTarget = new GarviZo.BasicPoint();
                CalibrationData2.BottomLeftScaleAdjustTarget = new GarviZo.BasicPoint();
            }
        }

        [Fact]
        public void ThePaletteHidesWhenTheLayoutEditorTakesTheWindow()
        {
            using (var mainForm = new MainForm())
            using (SlabMakerForm form = OpenSlabMaker(mainForm, new List<string>()))
            {
                form.Controls.OfType<ToolStrip>().Single().Items[1].PerformClick();
                Assert.True(Application.OpenForms.OfType<TraceToolsDialog>().Single().Visible);
                mainForm.OpenProduct(mainForm.Products[0]);
                Assert.False(Application.OpenForms.OfType<TraceToolsDialog>().Any(palette => palette.Visible));
            }
        }

        [Fact]
        public void TheTraceToolsEditTheTrace()
        {
            using (var mainForm = new MainForm())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, new List<string>());
                EditableBitmap picture = Picture(800, 500, 100, new PointF(100, 100), new PointF(400, 100), new PointF(400, 400), new PointF(100, 400));
                for (int y = 100; y < 120; y++)
                    for (int x = 500; x < 520; x++)
                        picture.SetPixel(x, y, Color.Gray);     // a speck beside the slab
                Slab slab = form.MakeSlab(picture, true);
                Assert.Equal(2, slab.Boundary.Polygons.Count);
                double area = slab.Area.Datum;

                ToolStripItem Tool(string text) => Application.OpenForms.OfType<TraceToolsDialog>().Single().Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(item => item.Text == text);
                form.Controls.OfType<ToolStrip>().Single().Items[1].PerformClick();

                // no tool chosen: a click changes nothing
                form.ApplyTraceTool(new Point(150, 150));
                Assert.Equal(area, slab.Area.Datum);

                Tool("Eraser").PerformClick();
                form.ApplyTraceTool(new Point(0, 0));
                Assert.InRange(slab.Area.Datum, 0.1 * area, 0.99 * area);

                area = slab.Area.Datum;
                Tool("Paint Bucket").PerformClick();
                form.ApplyTraceTool(new Point(410, 10));
                Assert.Single(slab.Boundary.Polygons);
                Assert.InRange(slab.Area.Datum, 0.9 * area, 0.999 * area);
            }
        }

        [Fact]
        public void TracingAgainKeepsTheSlabRectangleAroundItsPicture()
        {
            using (var mainForm = new MainForm())
            {
                SlabMakerForm form = OpenSlabMaker(mainForm, new List<string>());
                Slab slab = form.MakeSlab(Picture(800, 500, 100, Triangle(1)), true);
                double a = slab.A.Datum, b = slab.B.Datum;
                form.Controls.OfType<ToolStrip>().Single().Items[1].PerformClick();
                Application.OpenForms.OfType<TraceToolsDialog>().Single().Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(item => item.Text == "Trace").PerformClick();
                form.ApplyTraceTool(new Point(10, 10));
                Assert.Equal(a, slab.A.Datum, 1);
                Assert.Equal(b, slab.B.Datum, 1);
            }
        }

        [Fact]
        public void ThePaletteSettingsChangeTheFillTolerance()
        {
            int tolerance = SlabMaker.Properties.Settings.Default.PaintFillTolerance;
            using (var palette = new TraceToolsDialog())
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<SlabMakerWorkDialog>().SingleOrDefault();
                    if (null == dialog)
                        return;
                    timer.Stop();
                    dialog.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<NumericUpDown>().ElementAt(2).Value = tolerance + 1;
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                palette.Show();
                palette.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(item => item.Text == "Settings").PerformClick();
            }
            Assert.Equal(tolerance + 1, SlabMaker.Properties.Settings.Default.PaintFillTolerance);
            SlabMaker.Properties.Settings.Default.PaintFillTolerance = tolerance;
            SlabMaker.Properties.Settings.Default.Save();
        }

        [Fact]
        public void OpenPictureRecordsTheSourceChosen()
        {
            using (var dialog = new OpenPicture())
            {
                dialog.Shown += (sender, e) => dialog.Controls.Find("btnOpenBitmap", true).OfType<Button>().Single().PerformClick();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(OpenPicture.ButtonSelected.OpenBitmap, dialog.WhichButton);
            }
        }
            [Fact]
        public void ACropBoundaryFollowsThePhotostationCropRule()
        {
            Assert.True(new CropBoundary("slab", new Point(0, 0), new Point(0, 50), new Point(80, 0), new Point(80, 50)).IsValid());
            Assert.False(new CropBoundary("left past right", new Point(0, 0), new Point(90, 50), new Point(80, 0), new Point(80, 50)).IsValid());
            Assert.False(new CropBoundary("upside down", new Point(0, 60), new Point(0, 50), new Point(80, 0), new Point(80, 50)).IsValid());
        }
    }
}
