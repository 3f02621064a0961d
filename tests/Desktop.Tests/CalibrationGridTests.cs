using System.Drawing;
using Calibration.Models;
using Calibration.ViewModel;
using Imaging;
using Xunit;
using Status = FenreLor.Grid.ExposureStatus;

namespace Desktop.Tests
{
    public class CalibrationGridTests
    {
        /// <summary>
        /// A made picture of a 6 x 6 dot grid, 40 pixels apart, on a card of the given white, each
        /// row shifted right by the skew, with the larger alignment dot off the grid.
        /// </summary>
        private static EditableBitmap DotGrid(int white, int skew = 0)
        {
            var bitmap = new Bitmap(340, 340);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.FromArgb(white, white, white));
                for (int row = 0; row < 6; row++)
                    for (int column = 0; column < 6; column++)
                        graphics.FillEllipse(Brushes.Black, 70 + column * 40 + row * skew - 5, 70 + row * 40 - 5, 11, 11);
                graphics.FillEllipse(Brushes.Black, 10, 10, 25, 25);
            }
            return new EditableBitmap(bitmap);
        }

        [Theory]
        [InlineData(240, Status.GoodExposure, "100%", "0%", "+0")]
        [InlineData(250, Status.GoodExposurePlus2, "100%", "0%", "-2")]
        [InlineData(210, Status.ModeratelyDark, "0%", "100%", "+7")]
        [InlineData(190, Status.VeryDark, "0%", "0%", "+10")]
        public void ACalibrationReadsTheGridsExposureAndTheOffsetThatBringsItToNormal(int white, Status status, string good, string moderate, string offset)
        {
            var model = new CalibrationModel { Image = DotGrid(white) };
            using (var results = new CalibrationResultsViewModel(model, false))
            {
                Assert.Null(results.GetExposureStatus());
                var told = new System.Collections.Generic.List<string>();
                results.PropertyChanged += (sender, e) => told.Add(e.PropertyName);
                model.CalibrateAsync().Wait();

                Assert.Equal(100, results.GetExposureStatus()[status]);
                Assert.Equal(status, results.ExposureStatus);
                Assert.Equal(good, results.GoodLightingPercent);
                Assert.Equal(moderate, results.ModerateLightingPercent);
                Assert.Equal(offset, results.ExposureOffsetText ?? "+0");
                Assert.Equal(offset != "+0", told.Contains(nameof(CalibrationResultsViewModel.ExposureOffset)));

                results.ClearCalibration();
                Assert.Equal(Status.Unknown, results.ExposureStatus);
            }
        }

        [Fact]
        public void TheCorrectionGridMovesThePictureBackOntoTheGrid()
        {
            var model = new CalibrationModel { Image = DotGrid(240, 3) };
            model.CalibrateAsync().Wait();
            var corrected = LensCorrect.CorrectGridDistortion(model.Image, model.CorrectionGrid, null);

            // the last row's dots, seen 15 pixels to the right, are back in their columns
            for (int column = 0; column < 6; column++)
            {
                Assert.True(model.Image.GetPixel(70 + column * 40, 270).R > 200);
                Assert.True(corrected.GetPixel(70 + column * 40, 270).R < 100);
                Assert.True(corrected.GetPixel(70 + column * 40 + 15, 270).R > 200);
            }
        }
    }
}
