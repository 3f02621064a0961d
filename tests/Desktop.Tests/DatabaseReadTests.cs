using System;
using System.Linq;
using System.Windows.Forms;
using GarteLio.GallevanDatabase;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The vendor list and the company addresses read their rows through the context they are
    /// given; a made connection answers.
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

        [Fact]
        public void SettingTheCompanyAddressesDatabaseReadsTheCompaniesWithTheirContacts()
        {
            string read = null;
            var made = new MadeConnection { Answer = command => { read = command.CommandText; return null; } };
            new SSAdmin.ViewModel.CompanyAddressViewModel().SetDatabase(made.Db);
            Assert.Contains("FROM [dbo].[CompanyAddresses] AS [t0]", read);
            Assert.Contains("JOIN [dbo].[ContactInfo]", read);
        }
    }
}
