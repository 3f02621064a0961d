using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GarteLio;
using GarteLio.Slabtributes;
using JobManagement;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The slab template editor control: a cloned slab's values fill it, its icon is at most 64
    /// pixels wide, and a save gives the named template with its new icon. (Its form reads the
    /// templates from SQL Server, which is not here.)
    /// </summary>
    public class SlabTemplateEditorTests
    {
        [Fact]
        public void ACloneSlabFillsTheEditorAndASaveGivesTheNamedTemplateWithItsNewIcon()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef> { new SlabtributeDef("Material", false, false, false), new SlabtributeDef("Lot", false, false, false) };
            var clone = new DatabaseSlab();
            clone.SlabtributeData.Add(new SlabtributeText("Material", "Granite", false, false));
            using (var control = new SlabTemplateControl())
            {
                control.SetDatabase(null, set);
                control.SetTemplate(new ServiceContracts.Template { Name = "Kitchen" }, clone);
                var manager = (SlabtributeControlManager)typeof(SlabTemplateControl).GetField("slabtributeControlManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal(new[] { "Granite", "" }, manager.GetSlabtributes().Select(d => d.DataAsText()));
                Assert.Empty(control.GetSelectedSlabtributes());

                control.LoadedImage = new Bitmap(65, 8);
                Assert.Null(control.LoadedImage);
                control.LoadedImage = new Bitmap(64, 8);
                control.GetTemplate("Bath", out ServiceContracts.Template template, out Bitmap image);
                Assert.True(control.ImageChanged);
                Assert.Equal("Bath", template.Name);
                Assert.Equal((int)ServiceContracts.EnumObjectType.Template, template.TypeID);
                Assert.Equal(64, new Bitmap(new System.IO.MemoryStream(template.TemplateImage.ToArray())).Width);
            }
        }

        // A template loaded with its icon and saved unchanged does not give the icon to save again.
        [Fact]
        public void AnUnchangedIconIsNotSavedAgain()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef>();
            var icon = new System.IO.MemoryStream();
            new Bitmap(8, 8).Save(icon, System.Drawing.Imaging.ImageFormat.Png);
            using (var control = new SlabTemplateControl())
            {
                control.SetDatabase(null, set);
                control.SetTemplate(new ServiceContracts.Template { Name = "Kitchen", TemplateImage = new System.Data.Linq.Binary(icon.ToArray()) }, new DatabaseSlab());
                control.GetTemplate("Kitchen", out _, out Bitmap image);
                Assert.False(control.ImageChanged);
                Assert.Null(image);
            }
        }
    }
}
