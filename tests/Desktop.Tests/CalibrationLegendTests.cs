using System.Windows.Forms;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationLegendTests
    {
        [Fact]
        public void DistortionLegendLaysOutEachOrientation()
        {
            using (CalibrationDistortionLegend legend = new CalibrationDistortionLegend())
            {
                TableLayoutPanel layout = (TableLayoutPanel)legend.Controls.Find("layoutTable", true)[0];
                TableLayoutPanel values = (TableLayoutPanel)legend.Controls.Find("valuesTable", true)[0];
                Control direction = legend.Controls.Find("directionTable", true)[0];

                legend.Orientation = CalibrationDistortionLegend.Orientations.Vertical;
                Assert.Equal(120, legend.Width);
                Assert.Equal(420, legend.Height);
                Assert.Equal(new TableLayoutPanelCellPosition(0, 0), layout.GetCellPosition(direction));
                Assert.Equal(new TableLayoutPanelCellPosition(0, 1), layout.GetCellPosition(values));
                Assert.Equal(0f, values.ColumnStyles[2].Width);

                legend.Orientation = CalibrationDistortionLegend.Orientations.Horizontal;
                Assert.Equal(694, legend.Width);
                Assert.Equal(90, legend.Height);
                Assert.Equal(new TableLayoutPanelCellPosition(1, 0), layout.GetCellPosition(direction));
                Assert.Equal(384f, values.ColumnStyles[2].Width);
                Assert.Equal(CalibrationDistortionLegend.Orientations.Horizontal, legend.Orientation);
            }
        }
    }
}
