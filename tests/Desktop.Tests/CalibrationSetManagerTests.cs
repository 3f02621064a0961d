using System.Collections.Generic;
using Gallevan.Calibration;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationSetManagerTests
    {
        // The manager shows every row, starts on the first and tells its binding of a new choice.
        [Fact]
        public void TheFirstRowIsCurrentUntilAnotherIsChosen()
        {
            var first = new CalibrationRow();
            var second = new CalibrationRow();
            var manager = new CalibrationSetManager(null, new List<CalibrationRow> { first, second });
            var raised = new List<string>();
            manager.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            Assert.Equal(2, manager.Calibrations.Count);
            Assert.Same(first, manager.CurrentCalibration);
            manager.CurrentCalibration = second;

            Assert.Same(second, manager.CurrentCalibration);
            Assert.Equal(new[] { nameof(CalibrationSetManager.CurrentCalibration) }, raised);
        }
    }
}
