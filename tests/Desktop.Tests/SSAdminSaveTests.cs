using System.Collections.Generic;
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
        static List<string> SaveShowing(SlabtributeDef custom, MadeConnection made)
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef> { new SlabtributeDef("Inventory ID", true, true, false) { Heading = "Inventory ID" }, custom };
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            using (var tab = new SlabPropertiesTab { DefinitionSet = set })
            using (NWDatabase.Database = made.Db)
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
            var made = new MadeConnection();
            List<string> shown = SaveShowing(new SlabtributeDef("red stone", false, false, true) { Heading = "Red stone" }, made);
            Assert.Equal(new[] { "Save Slabtribute Definition" }, shown);
            Assert.Empty(made.Sent);
        }

        [Fact]
        public void ValidNamesWithAnEmptyHeadingAreInserted()
        {
            var made = new MadeConnection();
            SaveShowing(new SlabtributeDef("Lot_2", false, false, true) { Heading = "" }, made);
            Assert.Contains(made.Sent.Select(MadeConnection.Text), statement => statement.StartsWith("INSERT INTO [dbo].[SlabtributeDefinitions]") && statement.Contains("=Lot_2 "));
        }
    }
}
