using System.Drawing;
using System.Windows.Forms;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's background filter dialog and counter offset panel, driven through their controls.
    /// </summary>
    public class TelneVexOptionPanelsTests
    {
        static T Find<T>(Control owner, string name) where T : Control
        {
            return Assert.IsAssignableFrom<T>(Assert.Single(owner.Controls.Find(name, true)));
        }

        [Fact]
        public void AFilterChangeRecoloursThePaletteAndUndoGoesBackToTheSavedFilters()
        {
            using (PMBackgroundOptionsForm form = new PMBackgroundOptionsForm())
            {
                form.Show();
                Button ok = Find<Button>(form, "btnOK");
                Panel lightest = Find<Panel>(form, "panel4");
                Color before = lightest.BackColor;
                Assert.False(ok.Enabled);

                Find<TrackBar>(form, "trackBarSaturLight").Value = 90;
                Assert.True(ok.Enabled);
                Assert.NotEqual(before.ToArgb(), lightest.BackColor.ToArgb());

                // The brightness range's bottom cannot pass its top, and the darker background stays inside.
                Find<TrackBar>(form, "trackBarMinBrightness").Value = 95;
                Assert.Equal(95, Find<TrackBar>(form, "trackBarMaxBrightness").Value);
                Assert.Equal("95", Find<TextBox>(form, "textBox10").Text);

                Find<Button>(form, "btnUndo").PerformClick();
                Assert.Equal(before.ToArgb(), lightest.BackColor.ToArgb());
                Assert.Equal(10, Find<TrackBar>(form, "trackBarMinBrightness").Value);
                Assert.False(ok.Enabled);
            }
        }

        [Fact]
        public void OnlyTheChosenOffsetTakesADistanceAndResetGoesBackToTheFirst()
        {
            using (CounterOffset panel = new CounterOffset())
            {
                Find<RadioButton>(panel, "radioButton2").Checked = true;
                Assert.False(Find<TextBox>(panel, "textBoxUnits1").Enabled);
                Assert.True(Find<TextBox>(panel, "textBoxUnits2").Enabled);
                Find<CheckBox>(panel, "checkBox2").Checked = true;
                Assert.True(Find<TextBox>(panel, "textBoxUnits9").Enabled);

                Find<Button>(panel, "button2").PerformClick();
                Assert.True(Find<TextBox>(panel, "textBoxUnits1").Enabled);
                Assert.False(Find<TextBox>(panel, "textBoxUnits2").Enabled);
                Assert.False(Find<TextBox>(panel, "textBoxUnits9").Enabled);
            }
        }
    }
}
