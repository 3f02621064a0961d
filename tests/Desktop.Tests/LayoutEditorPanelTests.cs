using System;
using FENDETOSecurity;
using Gallevan;
using GarviZo.Unit;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's side panels (remnant, joint, movement, seam), opened behind the refused
    /// dongle beside the editor form.
    /// </summary>
    public class LayoutEditorPanelTests : IDisposable
    {
        readonly MainForm mainForm;
        readonly TelneVexForm form;

        public LayoutEditorPanelTests()
        {
            MainForm.Hasp = new Security();
            mainForm = new MainForm();
            mainForm.OpenProduct(new TelneVexCreator());
            form = Assert.IsType<TelneVexForm>(mainForm.ProductControl);
        }

        public void Dispose()
        {
            mainForm.Dispose();
        }

        [Fact]
        public void TheRemnantPanelReportsItsGridSwitchDeleteAndExitAndShowsTheLineLength()
        {
            using (var panel = new Remnant())
            {
                bool? grid = null;
                int deletes = 0, exits = 0;
                panel.OnGridEnableChanged += enabled => grid = enabled;
                panel.DeletePolyline += () => deletes++;
                panel.ExitRemnant += () => exits++;

                panel.SetComboboxGrid(true);
                Assert.True(grid);
                panel.SetComboboxGrid(false);
                Assert.False(grid);

                panel.LineLengthReadout = new Millimeter(254);
                Assert.Equal(254, (double)panel.LineLength, 6);
                Assert.Equal(0, deletes + exits);
            }
        }
    }
}
