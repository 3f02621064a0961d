using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using GarteLio;
using GarteLio.Slabtributes;
using SSAdmin;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// Saving SSAdmin's slab properties on made definitions: a message shown is closed.
    /// </summary>
    public class SSAdminSaveTests
    {
        static List<string> SaveShowing(SlabtributeDef custom, StringWriter log)
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef> { new SlabtributeDef("Inventory ID", true, true, false) { Heading = "Inventory ID" }, custom };
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            using (var tab = new SlabPropertiesTab { DefinitionSet = set })
            using (NWDatabase.Database = new ServiceContracts.GallevanDBDataContext("Data Source=shopsql-absent.invalid;Initial Catalog=GallevanMDF;User ID=sa;Password=none;Connect Timeout=2") { Log = log })
            {
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(form => { shown.Add(form.Text); form.Close(); });
                timer.Start();
                tab.Save();
            }
            return shown;
        }

        [Fact]
        public void ACustomNameThatIsNoColumnNameIsRefusedAndNothingIsSent()
        {
            StringWriter log = new StringWriter();
            List<string> shown = SaveShowing(new SlabtributeDef("red stone", false, false, true) { Heading = "Red stone" }, log);
            Assert.Equal(new[] { "Save Slabtribute Definition" }, shown);
            Assert.Equal("", log.ToString());
        }

        [Fact]
        public void ValidNamesWithAnEmptyHeadingGoToTheServer()
        {
            StringWriter log = new StringWriter();
            Assert.ThrowsAny<System.Data.SqlClient.SqlException>(() => SaveShowing(new SlabtributeDef("Lot_2", false, false, true) { Heading = "" }, log));
            Assert.Contains("FROM [dbo].[SlabtributeDefinitions]", log.ToString());
        }
    }
}
