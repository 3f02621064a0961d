using System;
using System.Drawing;
using Imaging;
using TelbeRo.ValtaVel.Imaging;
using Xunit;
using ZENTAREN;

namespace Desktop.Tests
{
    public class LibraryJobsTests
    {
        private static EditableBitmap WhiteWithDarkBlock(int size, int from, int to)
        {
            var bmp = new EditableBitmap(size, size);
            bmp.Fill(Color.White);
            for (int y = from; y < to; y++)
                for (int x = from; x < to; x++)
                    bmp.SetPixel(x, y, Color.Black);
            return bmp;
        }

        [Fact]
        public async System.Threading.Tasks.Task BarScaleFindsADarkLineAndNothingOnABlankImage()
        {
            Assert.NotNull(D2CalibrationBarDetect.GetBarScale(WhiteWithDarkBlock(200, 80, 120)));
            Assert.Null(D2CalibrationBarDetect.GetBarScale(WhiteWithDarkBlock(200, 0, 0)));   // no line pixel
            Assert.Null(D2CalibrationBarDetect.GetBarScale(WhiteWithDarkBlock(200, 150, 190))); // buffer leaves the image
            Assert.NotNull(D2CalibrationBarDetect.GetBarScale(WhiteWithDarkBlock(200, 120, 160))); // a line right of the middle
            Assert.NotNull(await D2CalibrationBarDetect.GetCalibrationWithTimeout(WhiteWithDarkBlock(200, 80, 120), TimeSpan.FromMinutes(1)));
        }

        [Fact]
        public async System.Threading.Tasks.Task BarScaleOutlastingItsTimeoutGivesNull()
        {
            // detecting the line of a 1000 px image takes far longer than 50 ms
            Assert.Null(await D2CalibrationBarDetect.GetCalibrationWithTimeout(WhiteWithDarkBlock(1000, 400, 600), TimeSpan.FromMilliseconds(50)));
        }

        [Fact]
        public void GCodeRegisterWritesWordAndValueInItsUnits()
        {
            var x = new GCodeRegister("X", modal: true);
            Assert.Equal("X", x.ToString());                 // no value set yet: the word alone
            x.Value = 50.8;
            Assert.Equal("X", x.ToString());                 // modal: the value only when forced
            Assert.Equal("X50.8", x.ToString(true));
            x.Output = GCodeRegister.OutputTypes.Inch;
            Assert.Equal("X2", x.ToString(true));            // millimetres written as inches
            x.ForceOutput();
            Assert.Equal("X2", x.ToString());

            var f = new GCodeRegister("F", modal: false, format: "0.0");
            f.Value = 1234.56;
            Assert.Equal("F1234.6", f.ToString());
            var inch = new GCodeRegister("X", modal: false, inch: true);
            inch.Value = 50.8;
            Assert.Equal("X2", inch.ToString());            // an inch register prints inches
        }

        [Fact]
        public void GCodeRegisterGivenZeroWritesTheZero()
        {
            var x = new GCodeRegister("X", modal: false);
            x.Value = 0;
            Assert.Equal("X0", x.ToString());
        }

        [Fact]
        public void AutoLevelsStretchesEachChannelToTheFullRange()
        {
            var bmp = new Bitmap(2, 1);
            bmp.SetPixel(0, 0, Color.FromArgb(100, 50, 80));
            bmp.SetPixel(1, 0, Color.FromArgb(150, 200, 80));   // blue has one value only
            PhotoshopTweak.ImageUtility.AutoLevels(bmp);
            Assert.Equal(Color.FromArgb(0, 0, 80).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(255, 255, 80).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
        }
    }
}
