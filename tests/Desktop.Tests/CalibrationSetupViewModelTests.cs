using GarteLio.GallevanDatabase;
using GarteLio.ViewModels;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationSetupViewModelTests
    {
        [Fact]
        public void WithoutAMachinePathShiftingTheOriginMovesTheMachineOriginToTheCalibrationOffset()
        {
            var machine = new MachineConfig { Name = "Saw", OriginXMillimeter = 10, OriginYMillimeter = 2 };
            var calibration = new GarteLio.GallevanDatabase.Calibration { Name = "Morning", MachineConfig = machine, OffsetX = 12, OffsetY = 5 };
            var setup = new CalibrationSetupViewModel(calibration, null);

            Assert.Equal("Ready", setup.TotalSlabsEffectedText);
            Assert.Equal(14d, (double)setup.PreviewResultOffsetX.Value);

            setup.ShiftOriginCommand.Execute(null);

            Assert.Equal(new[] { 12m, 5m }, new[] { machine.OriginXMillimeter, machine.OriginYMillimeter });
            Assert.Equal(12m, calibration.OffsetX);
        }
    }
}
