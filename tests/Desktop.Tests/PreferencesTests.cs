using System;
using System.Linq;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using Xunit;

namespace Desktop.Tests
{
    public class PreferencesTests
    {
        /// <summary>
        /// The machine-configuration product has no control of its own: it opens the preferences,
        /// which host WPF and so open only where WPF loads; the window copes.
        /// </summary>
        [Fact]
        public void TheMachineConfigurationProductLeavesTheWindowEmptyAndOpensPreferencesOnlyWhereWpfLoads()
        {
            MainForm.Hasp = new Security();
            bool preferencesShown = false;
            EventHandler close = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Name == "Preferences").ToArray())
                {
                    preferencesShown = true;
                    form.Close();
                }
            };
            Application.Idle += close;
            try
            {
                using (MainForm mainForm = new MainForm())
                {
                    mainForm.OpenProduct(new SlabMaker.SlabMakerCreator(MainForm.SaveSlabsToLayout));
                    mainForm.OpenProduct(new MachineConfigFactory());
                    Assert.Null(mainForm.ProductControl());
                    Assert.Equal("Gallevan - Machine Configuration", mainForm.Text);
                    Assert.Equal(WindowsHelper.WpfLoads, preferencesShown);
                }
            }
            finally
            {
                Application.Idle -= close;
            }
        }
    }
}
