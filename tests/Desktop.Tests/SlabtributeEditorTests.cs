using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GarteLio;
using GarteLio.Slabtributes;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The slabtribute editor manager: one editor per definition, filled from a slab's values.
    /// </summary>
    public class SlabtributeEditorTests
    {
        static SlabtributeData Text(string name, string value) => new SlabtributeText(name, value, false, false);

        [Fact]
        public void ValuesFillTheirEditorsAndAMissingOneIsClearedUnlessItsSettingKeepsIt()
        {
            using (var manager = new SlabtributeControlManager())
            {
                manager.SetSlabtributes(new List<SlabtributeDef> { new SlabtributeDef("Material", false, false, false), new SlabtributeDef("Lot", false, false, false), new SlabtributeDef("Bin", false, false, false) }, false, false);
                manager.SetSlabtributeData(new List<SlabtributeData> { Text("Material", "Granite"), Text("Lot", "L7"), Text("Bin", "B2"), Text("Other", "x") });
                Assert.Equal(new[] { "Granite", "L7", "B2" }, manager.GetSlabtributes().Select(d => d.DataAsText()));

                manager.SetClearStates(new List<RemnantSlabtributeProperty> { new RemnantSlabtributeProperty { Name = "Bin", DisableClearNonSpecific = true } });
                manager.SetSlabtributeData(new List<SlabtributeData> { Text("Lot", "L8") });
                Assert.Equal(new[] { "", "L8", "B2" }, manager.GetSlabtributes().Select(d => d.DataAsText()));
            }
        }

        [Fact]
        public void AnEditorAddedLaterTakesTheWidthTheManagerHasWorkedOut()
        {
            using (var manager = new SlabtributeControlManager(new List<SlabtributeDef> { new SlabtributeDef("Material", false, false, false) }, false))
            {
                manager.SetControlLabelWidth(120);
                manager.SetSlabtributes(new List<SlabtributeDef> { new SlabtributeDef("Material", false, false, false), new SlabtributeDef("Lot", false, false, false) }, false);
                SlabtributeControl lot = manager.Controls[0].Controls.OfType<SlabtributeControl>().Single(c => c.HeaderName == "Lot");
                Assert.Equal(120, lot.UserInputControl.Width);
            }
        }

        [Fact]
        public void ARemnantSettingWithoutValueBuildsNoSlabtribute()
        {
            Assert.Empty(new RemnantSlabtributeAction { Name = "Status" }.BuildSlabtributeList());
            Assert.Equal("Shipped", new RemnantSlabtributeAction { Name = "Status", NewValue = "Shipped" }.BuildSlabtributeList().Single().DataAsText());
        }

        [Fact]
        public void ASavedRemnantSettingIsStoredUnderItsOwnName()
        {
            RemnantSlabtributeAction.Save(new MadeConnection().Db, new List<RemnantSlabtributeProperty> { new RemnantSlabtributeProperty { Name = "Finish", Properties = { new RemnantSlabtributeAction { Name = "Set To", NewValue = "Honed" } } } });
            Assert.Equal("Honed", SlabtributeDefinitionSet.StoredRemnantSettings().Single(def => def.KeyName == "Finish").Data.DataAsText());
        }

        [Fact]
        public void ARemnantSettingOfTheTextNullIsRestoredAsItsSetToAction()
        {
            var made = new MadeConnection();
            RemnantSlabtributeAction.Save(made.Db, new List<RemnantSlabtributeProperty> { new RemnantSlabtributeProperty { Name = "Edge", Properties = { new RemnantSlabtributeAction { Name = "Set To", NewValue = "null" } } } });
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            Assert.Equal("null", RemnantSlabtributeAction.Restore(made.Db, set).Single(p => p.Name == "Edge").Properties.Single().NewValue);
        }
    }
}
