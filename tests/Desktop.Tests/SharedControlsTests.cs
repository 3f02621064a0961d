using System.Linq;
using System.Windows.Forms;
using GarteLio;
using GarviZo;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class SharedControlsTests
    {
        [Fact]
        public void UnitsControlsShowAndKeepWhatIsTypedInTheUnitsChosen()
        {
            using (Form form = new Form())
            using (CalibrationDistortionLegend legend = new CalibrationDistortionLegend())
            {
                TextBoxUnits box = new TextBoxUnits { Name = "lengthBox", Value = new Measurement(0, UnitSelection.Millimeter) };
                box.DisplayUnits = UnitSelection.Inch;
                DataGridView grid = new DataGridView();
                grid.Columns.Add(new TextBoxUnitsColumn { Name = "length" });
                ((TextBoxUnitsCell)grid.Columns[0].CellTemplate).DisplayUnits = UnitSelection.Millimeter;
                form.Controls.AddRange(new Control[] { box, grid, legend });
                form.Show();

                box.Focus();
                box.Text = "50.8 mm";
                grid.Focus();
                Assert.Equal(2, box.Value.Value.Datum, 6);
                Assert.Equal(UnitSelection.Inch, box.Value.Units);
                Assert.Equal("2 in", box.Text);

                grid.Rows.Add(new Measurement(1, UnitSelection.Inch));
                Assert.Equal("25.4 mm", grid.Rows[0].Cells[0].FormattedValue);

                legend.MinimumDistortion = new Measurement(1.5, UnitSelection.Millimeter);
                Assert.Equal(1.5, legend.MinimumDistortion.InMillimeters, 6);
                Assert.Contains("1.5", legend.Controls.Find("minimumLabel", true).Single().Text);
            }
        }
    }
}
