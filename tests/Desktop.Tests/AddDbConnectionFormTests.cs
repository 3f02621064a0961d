using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using GarteLio;
using ServiceContracts;
using Xunit;

namespace Desktop.Tests
{
    public class AddDbConnectionFormTests
    {
        [Fact]
        public void SaveMakesTheChosenServerAndDatabaseTheCurrentConnection()
        {
            // TestSettings points the settings folder at a temporary one for the whole test run.
            try
            {
                PublicSettings.SavedConnections = new List<GallevanDBDataContext.ConnectionParameters>();
                using (var form = new AddDbConnectionForm())
                {
                    form.Show();
                    form.Controls.Find("txtMssqlWinDbServerName", true)[0].Text = "SHOP";
                    form.Controls.Find("txtMssqlWinServerInst", true)[0].Text = "SQLEXPRESS";
                    form.Controls.Find("cbWinDbName", true)[0].Text = "Slabs";
                    ((Button)form.Controls.Find("btnSave", true)[0]).PerformClick();

                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
                Assert.Equal(new[] { @"SHOP\SQLEXPRESS", "Slabs" }, new[] { PublicSettings.CurrentConnection.Server, PublicSettings.CurrentConnection.Catalog });
                Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio", "PublicSettings.xml")));
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio"), true);
            }
        }

        [Fact]
        public void ASavedSetupWithAFileAttachesTheFileOnItsServer()
        {
            var saved = new GallevanDBDataContext.ConnectionParameters { Server = "SHOP", Catalog = "Slabs", AttachedFile = "Slabs.mdf", Username = "sa", Password = "none" };
            var built = new[] { new SqlConnectionStringBuilder(saved.ConnectionString), new GarteLio.GallevanDatabase.ConnectionParameters(saved).Connection };
            Assert.All(built, connection => Assert.Equal(new[] { "SHOP", "Slabs.mdf" }, new[] { connection.DataSource, connection.AttachDBFilename }));
        }
    }
}
