using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationRowTests
    {
        private static CalibrationRow Row(Point upperLeft, Point upperRight, Point lowerLeft, Point lowerRight)
        {
            return new CalibrationRow { UpperLeft = upperLeft, UpperRight = upperRight, LowerLeft = lowerLeft, LowerRight = lowerRight };
        }

        [Fact]
        public void CropBoundaryNeedsLeftOfRightAndTopAboveBottom()
        {
            Assert.True(Row(new Point(0, 0), new Point(100, 0), new Point(0, 50), new Point(100, 50)).CropBoundaryValid());
            Assert.False(Row(new Point(120, 0), new Point(100, 0), new Point(0, 50), new Point(100, 50)).CropBoundaryValid());
            Assert.False(Row(new Point(0, 0), new Point(100, 0), new Point(0, 50), new Point(-1, 50)).CropBoundaryValid());
            Assert.False(Row(new Point(0, 60), new Point(100, 0), new Point(0, 50), new Point(100, 50)).CropBoundaryValid());
            Assert.False(Row(new Point(0, 0), new Point(100, 70), new Point(0, 50), new Point(100, 50)).CropBoundaryValid());
        }

        [Fact]
        public void XmlRoundTripKeepsTheZoneAndRebuildsAnEmptyCalibration()
        {
            CalibrationRow row = Row(new Point(1, 2), new Point(30, 4), new Point(5, 60), new Point(70, 80));
            row.Name = "Zone 1";
            row.Enabled = true;
            row.Camera = "Top";
            row.ThresholdTolerance = 12;
            row.Calibration = new CalibrationData2(Path.Combine("cal", "Shop.cal"), CalibrationData2.Stages.Stage0);
            Assert.Equal("Shop", row.Calibration.Name);

            XmlSerializer serializer = new XmlSerializer(typeof(CalibrationRow));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, row);
            CalibrationRow loaded = (CalibrationRow)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal("Zone 1", loaded.Name);
            Assert.True(loaded.Enabled);
            Assert.Equal("Top", loaded.Camera);
            Assert.Equal(12, loaded.ThresholdTolerance);
            Assert.Equal(new Point(30, 4), loaded.UpperRight);
            Assert.Equal(new Point(70, 80), loaded.LowerRight);
            Assert.Equal("", loaded.Calibration.Name);
            Assert.Equal(CalibrationData2.Stages.Stage0, loaded.Calibration.Stage);
        }
    }
}
