using System;
using System.Linq;
using System.Windows.Forms;
using GarteLio.GallevanDatabase;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The vendor list reads its rows through the context it is given; a made connection answers.
    /// </summary>
    public class DatabaseReadTests
    {
        [Fact]
        public void SettingTheVendorsDatabaseListsItsVendors()
        {
            var made = new MadeConnection(new Vendor { VendorUID = Guid.NewGuid(), ID = "V-1" });
            using (var control = new JobManagement.VendorControl())
            {
                control.SetDatabase(made.Db);
                var grid = (DataGridView)typeof(JobManagement.VendorControl).GetField("dataGridViewVendors", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(control);
                Assert.Equal(new[] { "V-1" }, ((BindingSource)grid.DataSource).Cast<Vendor>().Select(vendor => vendor.ID));
            }
        }
    }
}
