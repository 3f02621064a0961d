using System.Collections.Generic;
using System.Drawing;
using Calibration;
using GarteLio.ViewModels;
using GarviZo;
using Xunit;
using CalibrationEntity = GarteLio.GallevanDatabase.Calibration;

namespace Desktop.Tests
{
    public class CalibrationPageModelTests
    {
        [Fact]
        public void TheCalibrationModelPreviewsAnOffsetInMicronsAndOffersItsCommands()
        {
            var calibration = new CalibrationEntity { LocalOrigin = new PointF(1000, 2000) };
            var model = new CalibrationViewModel(calibration, null);
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            model.OffsetX = new Measurement("0.25 mm");
            Assert.Equal(new PointF(250, 0), calibration.Offset);
            Assert.Equal(1.25, ((GarviZo.Unit.Millimeter)model.PreviewResultOffsetX).Datum, 6);
            Assert.Contains("PreviewResultOffsetX", changed);
            Assert.NotNull(model.ShiftOriginCommand);
            Assert.NotNull(model.ActivateSelectedCommand);

            var list = new CalibrationViewModel(new List<CalibrationEntity> { calibration, new CalibrationEntity() }, null);
            Assert.Equal(2, list.Calibrations.Count);
        }

        [Fact]
        public void AutoCalibrationAsksForTheDotPitchStartingAtTheSetting()
        {
            using (var form = new AutoCalibrationParameters())
                Assert.Equal(101.6, form.DotPitch.Datum, 6);
        }
    }
}
