using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenreLor;
using GarteLio;
using TelneVex;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The editor's tools switched on by their buttons and left when the editor closes; a reopened
    /// layout's remnants stand on their slab's outline.
    /// </summary>
    public class TelneVexToolSwitchTests : OpenLayoutEditor
    {
        [Fact]
        public void AToolButtonSwitchesItsToolOnAndClosingTheEditorLeavesIt()
        {
            PMAnimatedToolstripButton notes = form.ToolStrip.Items.OfType<EditNotesPickHandler.NotesButton>().Single();
            Assert.NotNull(notes.BeforeImage);
            notes.PerformClick();
            Assert.Same(notes.PickHandler, PickToolRegistry.GetCurrentHandler());
            Assert.Same(notes.AfterImage, notes.Image);

            mainForm.CloseProduct();
            Assert.Null(PickToolRegistry.GetCurrentHandler());
            Assert.False(notes.PickHandler.IsActive);
        }

        [Fact]
        public void AReopenedRemnantStandsOnItsSlabsOutline()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexToolSwitchTests.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour remnant = new NestContour { type = "Remnant" };
            remnant.points.Add(new ContourPoint(0, 0));
            slab.ContourList.Add(new SlabNestContour());
            slab.ContourList.Add(remnant);
            form.Layout.slabs.Add(slab);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            NestSlab back = Assert.Single(form.Layout.slabs);
            Assert.All(back.ContourList, contour => Assert.Same(back, contour.Owner));
            Assert.Same(back.ContourList[0], back.ContourList[1].parent);
            Assert.Null(back.ContourList[0].parent);
        }
    }
}
