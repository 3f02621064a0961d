using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using Calibration;
using Calibration.Models;
using Calibration.ViewModel;
using Imaging;
using Xunit;
using Rating = Calibration.ViewModel.CalibrationResultsViewModel.PropertyResultRating;

namespace Desktop.Tests
{
    public class CalibrationModuleTests
    {
        /// <summary>
        /// A picture of a dot grid, 40 pixels apart, each row shifted right by the skew, with the
        /// larger alignment dot off the grid.
        /// </summary>
        private static EditableBitmap DotGrid(int columns, int rows, int skew)
        {
            var bitmap = new Bitmap(100 + columns * 40, 100 + rows * 40);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (int row = 0; row < rows; row++)
                    for (int column = 0; column < columns; column++)
                        graphics.FillEllipse(Brushes.Black, 70 + column * 40 + row * skew - 5, 70 + row * 40 - 5, 11, 11);
                graphics.FillEllipse(Brushes.Black, 10, 10, 25, 25);
            }
            return new EditableBitmap(bitmap);
        }

        [Theory]
        [InlineData(15, 15, 0, false, Rating.Excellent)]
        [InlineData(9, 7, 1, true, Rating.OK)]
        public void TheResultsOfAGridCountItsDotsAndRateItsDistortion(int columns, int rows, int skew, bool gridErrors, Rating rating)
        {
            var model = new CalibrationModel { Image = DotGrid(columns, rows, skew) };
            using (var results = new CalibrationResultsViewModel(model, false))
            {
                Assert.True(results.CanCalibrate);
                Assert.False(results.HasCalibrated);
                model.CalibrateAsync().Wait();

                Assert.True(results.FoundCorners);
                Assert.Equal(gridErrors, results.HasGridErrors);
                Assert.Equal(gridErrors, results.HasErrors);
                Assert.Equal(rating, results.DistortionRating);
                Assert.Equal(columns * rows, model.CorrectionGrid.GetFoundPoints()[0].Count);

                results.ClearCalibration();
                Assert.False(results.HasCalibrated);
                Assert.Equal(Rating.Unknown, results.DistortionRating);
            }
        }

        [Fact]
        public void APictureOfBarsWithNoGridDotsCalibratesToNoGrid()
        {
            // colour bars: dark areas all taller than wide, none the size of a grid dot
            var bitmap = new Bitmap(480, 400);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Blue, 160, 0, 80, 400);
                graphics.FillRectangle(Brushes.Black, 400, 0, 80, 400);
            }
            var model = new CalibrationModel { Image = new EditableBitmap(bitmap) };
            model.CalibrateAsync().Wait();
            Assert.False(model.HasGrid);
            Assert.False(model.IsCalibrating);
        }

        [Fact]
        public void ASpeckNearerTheCornerThanTheGridLeavesNoGridToMeasure()
        {
            // a dot-sized speck in the corner is taken as the start dot, and no row or column
            // follows from it: one dot, no pitch
            var bitmap = new Bitmap(200, 200);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.FillEllipse(Brushes.Black, 3, 3, 11, 11);
                graphics.FillEllipse(Brushes.Black, 95, 95, 11, 11);
            }
            var model = new CalibrationModel { Image = new EditableBitmap(bitmap) };
            using (var results = new CalibrationResultsViewModel(model, false))
            {
                model.CalibrateAsync().Wait();
                Assert.Single(model.Detector.CalibrationDots);
                Assert.False(results.HasCalibratedSuccessfully);
                Assert.True(results.HasGridErrors);
            }
        }

        [Fact]
        public void AutoCalibrateWithoutAPictureLeavesThePageNotBusy()
        {
            // the page with what Auto Calibrate touches: no picture, the busy indicator, the help line and its box
            var page = (CalibrationPage)FormatterServices.GetUninitializedObject(typeof(CalibrationPage));
            var busy = new Telerik.Windows.Controls.RadBusyIndicator();
            var help = new GarteLio.Models.HelpModel();
            foreach (var (name, value) in new (string, object)[] { ("calibrationModel", new CalibrationModel()), ("busyIndicator", busy), ("helpModel", help), ("focusWizardHelp", new System.Windows.Controls.RichTextBox()) })
                typeof(CalibrationPage).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, value);
            foreach (string step in new[] { "SetupBusyAutoCalibrating", "BOKRun_Click" })
                typeof(CalibrationPage).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);
            Assert.False(busy.IsBusy);
            Assert.Equal("Take a picture of the calibration dot grid.", help.Help);
        }

        [Fact]
        public void TheFocusWizardCountsTheFocusPhotos()
        {
            var model = new CalibrationModel();
            using (var wizard = new FocusWizardViewModel(model))
            {
                var changed = new System.Collections.Generic.List<string>();
                wizard.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
                model.OrthoCameraFocusPath = "ortho.tiff";
                model.TrimCameraFocusPath = "trim.tiff";
                Assert.True(wizard.Has2Photo);
                Assert.False(wizard.Has3Photo);
                Assert.Contains(nameof(FocusWizardViewModel.Has1Photo), changed);
                Assert.EndsWith(System.IO.Path.Combine("Focus", "TrimCamera"), model.CalibrationSetting.GetFocusAppCentricDirectory("TrimCamera"));

                wizard.Clear();
                Assert.False(wizard.Has1Photo);
            }
        }

        [Fact]
        public void TheTwoPointModelKeepsAnImageWithoutABarAndOffersCalibration()
        {
            using (var model = new D2Model())
            {
                var image = new EditableBitmap(new Bitmap(64, 48));
                Assert.True(model.SetImageAsync(image).Result);
                Assert.Same(image, model.CurrentImage);
                Assert.True(model.CanCalibrate);
            }
        }

        [Fact]
        public void ASavedCalibrationReadsBackFromItsFileAndAMissingOneReadsNothing()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                var helper = new PelleVio.FileHelper();
                var id = System.Guid.NewGuid();
                var saved = new GarteLio.Calibration.Models.DTO.ScannerImagingEngineProcessingDto { SchemaVersion = 3, CalibrationDotDistance = 101.6f };
                Assert.True(GarteLio.Calibration.Models.DTO.ScannerImagingEngineSerializer.SaveCalibrationData(saved, id, folder, helper));

                var restored = GarteLio.Calibration.Models.DTO.ScannerImagingEngineSerializer.RestoreCalibrationData(id, folder, helper);
                Assert.Equal(3, restored.SchemaVersion);
                Assert.Equal(101.6f, restored.CalibrationDotDistance);
                Assert.Null(GarteLio.Calibration.Models.DTO.ScannerImagingEngineSerializer.RestoreCalibrationData(System.Guid.NewGuid(), folder, helper));
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ThePhotostationLayoutListsCalibrationsNewestFirstAndEditsTheSelectedOnesOffset()
        {
            var older = new GarteLio.GallevanDatabase.Calibration { Timestamp = new System.DateTime(2024, 1, 1), LocalOrigin = new PointF(1000, 0) };
            var newer = new GarteLio.GallevanDatabase.Calibration { Timestamp = new System.DateTime(2025, 1, 1) };
            var station = new GarteLio.GallevanDatabase.Photostation { Calibrations = new System.Collections.ObjectModel.ObservableCollection<GarteLio.GallevanDatabase.Calibration> { older, newer } };
            var machine = new GarteLio.GallevanDatabase.MachineConfig { Photostations = new System.Collections.ObjectModel.ObservableCollection<GarteLio.GallevanDatabase.Photostation> { station } };
            using (var layout = new LayoutPhotostationViewModel(null, machine))
            {
                Assert.True(layout.PhotostationSelected);
                Assert.Equal(new[] { newer, older }, layout.OrderedCalibrations);
                Assert.Null(layout.OffsetX);

                layout.SelectedCalibration = older;
                layout.OffsetX = new GarviZo.Measurement("0.5 mm");
                Assert.Equal(new PointF(500, 0), older.Offset);
                Assert.Equal(1.5, ((GarviZo.Unit.Millimeter)layout.PreviewResultOffsetX).Datum, 6);
            }
        }

        [Fact]
        public void TheLayoutWindowReadsPhotostationsAndCalibrationsByTheirStoredKeys()
        {
            InventoryReceiverTests.ModelWithoutServer();
            using (var db = new GarteLio.GallevanDatabase.GallevanDBDataContext("Data Source=127.0.0.1;Initial Catalog=GallevanMDF;User ID=sa;Password=none"))
            {
                var machine = db.MachineConfigs.Attach(new GarteLio.GallevanDatabase.MachineConfig());
                var station = db.Photostations.Attach(new GarteLio.GallevanDatabase.Photostation { PhotostationID = System.Guid.NewGuid() });
                string Where(System.Linq.IQueryable load) { string sql = ((System.Data.Entity.Core.Objects.ObjectQuery)load).ToTraceString(); return sql.Substring(sql.IndexOf("WHERE")); }
                Assert.Equal("WHERE [Extent1].[MachineConfigUID] = @EntityKeyValue1", Where(db.Entry(machine).Collection(m => m.Photostations).Query()));
                Assert.Equal("WHERE [Extent1].[PhotostationUID] = @EntityKeyValue1", Where(db.Entry(station).Collection(p => p.Calibrations).Query()));
                Assert.DoesNotContain("_", db.Calibrations.ToString());
            }
        }

        [Fact]
        public void AnAddedPhotostationOrCalibrationIsListedOnceUnderItsLabel()
        {
            InventoryReceiverTests.ModelWithoutServer();
            var machine = new GarteLio.GallevanDatabase.MachineConfig { Photostations = new System.Collections.ObjectModel.ObservableCollection<GarteLio.GallevanDatabase.Photostation>() };
            machine.Photostations.Add(new GarteLio.GallevanDatabase.Photostation { PhotostationID = System.Guid.NewGuid(), MachineConfigUID = machine.MachineConfigID, Calibrations = new System.Collections.ObjectModel.ObservableCollection<GarteLio.GallevanDatabase.Calibration>() });
            using (var db = new GarteLio.GallevanDatabase.GallevanDBDataContext("Data Source=127.0.0.1;Initial Catalog=GallevanMDF;User ID=sa;Password=none"))
            using (var layout = new LayoutPhotostationViewModel(db, db.MachineConfigs.Attach(machine)))
            {
                layout.AddPhotostation();
                layout.AddCalibration();
                Assert.Equal(2, layout.Photostations.Count);
                Assert.EndsWith("0 images", Assert.Single(layout.OrderedCalibrations).ToString());
            }
        }

        [Fact]
        public void ACalibrationSelectedOnThePageTellsTheActivateItem()
        {
            var page = new GarteLio.ViewModels.CalibrationViewModel(new System.Collections.Generic.List<GarteLio.GallevanDatabase.Calibration> { new GarteLio.GallevanDatabase.Calibration() }, null);
            var changed = new System.Collections.Generic.List<string>();
            page.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            page.SelectedCalibration = page.Calibrations[0];
            Assert.Contains("Calibration", changed);
        }

        [Fact]
        public void ACalibrationSelectionClearedOnThePageLeavesNoCalibration()
        {
            var page = new GarteLio.ViewModels.CalibrationViewModel(new System.Collections.Generic.List<GarteLio.GallevanDatabase.Calibration> { new GarteLio.GallevanDatabase.Calibration() }, null);
            page.SelectedCalibration = page.Calibrations[0];
            page.SelectedCalibration = null;
            Assert.Null(page.Calibration);
        }

        [Fact]
        public void TheCalibrationPanelShowsRatedValuesOfAWholeGridAndOnlyTheLineCountsOfABrokenOne()
        {
            var data = new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0) { RedLuminance = 180, RedRating = GarteLio.CalibrationData2.CalibrationComponentRating.Red, VerticalGridLineMinimum = 11.7, HorizontalGridLines = 12 };
            using (var info = new GarteLio.CalibrationInfo())
            {
                System.Windows.Forms.Control Find(string name) => info.Controls.Find(name, true)[0];
                info.SetMapData(false, data);
                Assert.Equal("180", Find("redValueLabel").Text);
                Assert.Equal(Color.Red.ToArgb(), Find("redRatingButton").BackColor.ToArgb());
                Assert.Equal("11", Find("verticalMinLabel").Text);

                info.SetMapData(false, data, FenreLor.Grid.GridStatus.InconsistentRowsAndColums);
                Assert.True(Find("gridErrorTable").Visible);
                Assert.True(Find("horizontalLineCountLabel").Visible);
                Assert.False(Find("verticalLineCountLabel").Visible);

                info.SetMapData(false, null);
                Assert.False(Find("resultsPanel").Visible);
            }
        }

        [Fact]
        public void AWholeGridAfterABrokenOneShowsItsLinesAgain()
        {
            var data = new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0) { HorizontalGridLines = 12 };
            using (var info = new GarteLio.CalibrationInfo())
            {
                info.SetMapData(false, data, FenreLor.Grid.GridStatus.InconsistentRowsAndColums);
                info.SetMapData(false, data);
                Assert.True(info.Controls.Find("gridLinesTable", true)[0].Visible);
                Assert.False(info.Controls.Find("gridErrorTable", true)[0].Visible);
            }
        }

        [Fact]
        public void TheGreenMaxDistortionKeepsItsOwnRatingColour()
        {
            var data = new GarteLio.CalibrationData2(null, GarteLio.CalibrationData2.Stages.Stage0) { GreenDistortionMaxRating = GarteLio.CalibrationData2.CalibrationComponentRating.Red };
            using (var info = new GarteLio.CalibrationInfo())
            {
                info.SetMapData(false, data);
                Assert.Equal(Color.Red.ToArgb(), info.Controls.Find("greenMaxPanel", true)[0].BackColor.ToArgb());
            }
        }

        [Fact]
        public void ThePicturesLightingTablesBringEveryBandUpToTheBrightestWhiteAndItsWhiteBalanceToGray()
        {
            // a white card lit less towards the bottom: band b (10 rows) gets 1 - b/20 of the light
            var bitmap = new Bitmap(64, 80);
            for (int y = 0; y < 80; y++)
                for (int x = 0; x < 64; x++)
                {
                    int level = (int)(250 * (1 - y / 10 / 20.0));
                    bitmap.SetPixel(x, y, Color.FromArgb(level, level, level));
                }
            var model = new CalibrationModel { Image = new EditableBitmap(bitmap) };
            var whites = model.BandWhites(8);
            var luts = model.LightingLUTs(8);
            for (int band = 0; band < 8; band++)
                Assert.InRange(luts.Evaluate(band, 1, (int)System.Math.Round(whites[band, 1] * 4095)), 250 * 4095 / 255 - 3, 250 * 4095 / 255 + 3);
            using (var results = new CalibrationResultsViewModel(model, false))
            {
                Assert.Equal("+0%", results.MinimumLightingCorrection);
                Assert.Equal("+54%", results.MaximumLightingCorrection);
                results.ExposureOffset = -2;
                Assert.Equal("-2", results.ExposureOffsetText);
            }

            // a warm white: red comes down to gray, blue up
            var warm = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(warm))
                graphics.Clear(Color.FromArgb(250, 240, 230));
            using (var results = new CalibrationResultsViewModel(new CalibrationModel { Image = new EditableBitmap(warm) }, false))
            {
                Assert.Equal("-10", results.WhiteBalanceRedOffset);
                Assert.Equal("+0", results.WhiteBalanceGreenOffset);
                Assert.Equal("+10", results.WhiteBalanceBlueOffset);
            }
        }

        [Fact]
        public void AnAutoCalibratePitchThatIsNoLengthKeepsTheDotDistanceSetting()
        {
            using (var parameters = new AutoCalibrationParameters())
            {
                var box = parameters.Controls.Find("textBoxDotPitch", true)[0];
                box.Text = "abc";
                typeof(System.Windows.Forms.Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { System.EventArgs.Empty });
                Assert.Equal(((GarviZo.Unit.Millimeter)new GarviZo.Measurement(Calibration.Properties.Settings.Default.CalibDotDistance, GarviZo.ParseStyle.EuropeanUnits)).Datum, parameters.DotPitch.Datum, 6);
            }
        }

        [Fact]
        public void ADotPitchInFeetAndInchesReadsWhereTheFootMarkIsTheGroupSeparator()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-CH");
                using (var parameters = new AutoCalibrationParameters())
                {
                    var box = parameters.Controls.Find("textBoxDotPitch", true)[0];
                    box.Text = "1' 6\"";
                    typeof(System.Windows.Forms.Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { System.EventArgs.Empty });
                    Assert.Equal(457.2, parameters.DotPitch.Datum, 6);
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void TheDotPitchSettingReadsTheSameInACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            string saved = Calibration.Properties.Settings.Default.CalibDotDistance;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Calibration.Properties.Settings.Default.CalibDotDistance = "10.16 cm";
                using (var parameters = new AutoCalibrationParameters())
                    Assert.Equal(101.6, parameters.DotPitch.Datum, 6);
            }
            finally
            {
                Calibration.Properties.Settings.Default.CalibDotDistance = saved;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
