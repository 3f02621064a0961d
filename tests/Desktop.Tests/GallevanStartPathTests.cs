using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    public class GallevanStartPathTests
    {
        [Fact]
        public void ModulesOpenFromTheCommandLineOnlyWhereTheirButtonWould()
        {
            string file = Path.Combine(Path.GetTempPath(), "GallevanStartPathTests.nest");
            using (TelneVexForm editor = new TelneVexForm())
            {
                editor.Nest().notes.Add(new GarteLio.GartelioNote { Text = "From the command line" });
                Assert.True(editor.SaveLayout(file));
            }
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                // no licence: neither a job nor a layout file opens the layout module
                MainForm.StartupLayoutJob = Guid.NewGuid();
                mainForm.OpenStartupLayout();
                mainForm.OpenFiles(new[] { file });
                Assert.Null(mainForm.ProductControl());

                // where the button is enabled (as a licence would), the file reaches the layout
                ProductButton button = mainForm.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ProductButton>().First();
                button.Enabled = true;
                mainForm.OpenFiles(new[] { file + ".missing" });
                Assert.Null(mainForm.ProductControl());
                mainForm.OpenFiles(new[] { file });
                TelneVexForm form = Assert.IsType<TelneVexForm>(mainForm.ProductControl());
                Assert.Equal("From the command line", Assert.Single(form.Nest().notes).Text);
                mainForm.CloseProduct();
                mainForm.OpenStartupLayout();
                Assert.IsType<TelneVexForm>(mainForm.ProductControl());
                Assert.Null(MainForm.StartupLayoutJob);
            }
            File.Delete(file);
        }
    }
}
