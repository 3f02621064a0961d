using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using ServiceContracts;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationDepthFormTests
    {
        [Fact]
        public void ANewDepthIsChosenAmongTheCalibrationsOfTheSetsCamera()
        {
            string data = Path.Combine(Path.GetTempPath(), "calibration-depths-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "Calibrations"));
            foreach (string name in new[] { "Shop_2024_a_ortho_b_c_1.5", "Shop_2024_a_ortho_b_c_3", "Shop_2024_a_other_b_c_9", "Yard_2024_a_ortho_b_c_4" })
                File.WriteAllText(Path.Combine(data, "Calibrations", name), "");
            try
            {
                PublicSettings.SavedConnections = new List<GallevanDBDataContext.ConnectionParameters>();
                PublicSettings.CurrentConnection = new GallevanDBDataContext.ConnectionParameters { Server = "127.0.0.1", Catalog = "Slabs", SlabDataDir = data };
                var set = new CalibrationSetOld { Name = "Shop", CameraType = "ortho" };
                using (var form = new CalibrationDepthForm(false, set))
                {
                    form.Show();
                    Assert.Equal("Add New Depth", form.Text);
                    form.CalibrationName = "Shop";
                    var depths = (ComboBox)form.Controls.Find("depthComboBox", true)[0];
                    Assert.Equal(new object[] { "1.5", "3" }, depths.Items.Cast<object>());

                    depths.Text = "3";
                    ((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Same(set, form.GetCalibrationData());
                    Assert.Equal(3, set.DepthInches);
                }
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(data, true);
            }
        }
    }
}
