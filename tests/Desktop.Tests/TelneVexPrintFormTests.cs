using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The print / save JPG dialog of the layout editor's hard-copy manager.
    /// </summary>
    public class TelneVexPrintFormTests
    {
        static T Find<T>(Control form, string text = null) where T : Control
        {
            return form.Controls[0].Controls.OfType<T>().First(c => text == null || c.Text == text);
        }

        [Fact]
        public void SavingAJpgAsksForAnExistingFolderWhilePrintingDoesNot()
        {
            string folder = Path.GetTempPath();
            using (PMPrintForm form = new PMPrintForm(new HardCopyManager(), PMPrintForm.ExportMode.JPG, int.MaxValue, int.MaxValue, new System.Collections.Generic.List<string> { "A1", "A2" }))
            {
                form.Show();
                TextBox path = Find<TextBox>(form);
                Button ok = Find<Button>(form, "OK");
                path.Text = Path.Combine(folder, "missing folder");
                Assert.False(ok.Enabled);
                path.Text = folder;
                Assert.True(ok.Enabled);

                path.Text = Path.Combine(folder, "missing folder");
                Find<RadioButton>(form, "Print").Checked = true;
                Assert.True(ok.Enabled);
                Assert.False(path.Enabled);

                form.SetProgress(150);
                Assert.Equal(100, Find<ProgressBar>(form).Value);
                Assert.Equal("2", form.Controls[0].Controls.OfType<GroupBox>().Single().Controls.OfType<Label>().Single(l => l.Dock == DockStyle.Right).Text);
            }
        }
    }
}
