using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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
        public void PlaybackReadsEachRecordedStreamByItsName()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dvr-" + Guid.NewGuid().ToString("N"))).FullName;
            var recorder = new DataStreamDVR(new List<string> { Path.Combine(dir, "left"), Path.Combine(dir, "right") }) { OperatingMode = DataStreamDVR.OperatingModes.Record };
            recorder.Write(Path.Combine(dir, "left"), new byte[] { 1 });
            recorder.Write(Path.Combine(dir, "right"), new byte[] { 2 });
            recorder.PackageRecordedStreams(Path.Combine(dir, "streams"));

            var player = new DataStreamDVR(new List<string> { "left", "right" });
            player.PlaybackStreams(Path.Combine(dir, "streams"));
            Assert.Equal(new byte[] { 1 }, player.Read("left"));
            Assert.Equal(new byte[] { 2 }, player.Read("right"));
            Directory.Delete(dir, true);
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
