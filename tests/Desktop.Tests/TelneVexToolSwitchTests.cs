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
    /// The editor's tools switched on by their buttons and keys and left when the editor closes; a reopened
    /// layout's remnants stand on their slab's outline with their group and cut attributes, its parts keep
    /// their holes and notes, and the layout its settings.
    /// </summary>
    public class TelneVexToolSwitchTests : OpenLayoutEditor
    {
        [Fact]
        public void AToolButtonSwitchesItsToolOnAndClosingTheEditorLeavesIt()
        {
            PMAnimatedToolstripButton notes = form.ToolStrip().Items.OfType<EditNotesPickHandler.NotesButton>().Single();
            Assert.NotNull(notes.BeforeImage);
            notes.PerformClick();
            Assert.Same(notes.PickHandler, PickToolRegistry.GetCurrentHandler());
            Assert.Same(notes.AfterImage, notes.Image);

            // a tool's items stay enabled when checked against their handler (as hovering does)
            PMFlyoutToolstripButton flyout = form.ToolStrip().Items.OfType<PMFlyoutToolstripButton>().First();
            flyout.ShowDropDown();
            Assert.All(flyout.DropDownItems.OfType<PMToolStripMenuItem>(), item => Assert.True(item.Enabled));

            mainForm.CloseProduct();
            Assert.Null(PickToolRegistry.GetCurrentHandler());
            Assert.False(notes.PickHandler.IsActive);
        }

        [Fact]
        public void DelPicksTheCounterFlyoutsDeleteTool()
        {
            // an item without text of its own is labelled with its handler's public name
            ToolStripMenuItem tools = (ToolStripMenuItem)form.ProductMenu.Items[1];
            Assert.Contains(tools.DropDownItems.Cast<ToolStripItem>(), item => item.Text == ObtaNor.TelneVex.Properties.Resources.Assign_cutting_geometry_to_cou);

            Assert.True(form.KeyCommand(Keys.Delete));
            Assert.Equal(ObtaNor.TelneVex.Properties.Resources.Delete_counter, form.CurrentHandler.CommandName);
            PMFlyoutToolstripButton counters = form.ToolStrip().Items.OfType<PMFlyoutToolstripButton>().Last();
            Assert.Contains(counters.DropDownItems.OfType<PMToolStripMenuItem>(), item => item.PickHandler == form.CurrentHandler && item.Checked);
        }

        [Fact]
        public void AReopenedRemnantStandsOnItsSlabsOutlineWithItsGroupAndCutAttributes()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexToolSwitchTests.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour remnant = new NestContour { type = "Remnant", Group = "Offcuts" };
            remnant.points.Add(new ContourPoint(0, 0));
            remnant.points.Add(new ContourPoint(100, 0));
            remnant.attributes = new ContourAttributes { material = "Granite", kerf = 3.5 };
            slab.ContourList.Add(new SlabNestContour());
            slab.ContourList.Add(remnant);
            form.Nest().slabs.Add(slab);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            NestSlab back = Assert.Single(form.Nest().slabs);
            Assert.All(back.ContourList, contour => Assert.Same(back, contour.Owner));
            Assert.Same(back.ContourList[0], back.ContourList[1].parent);
            Assert.Null(back.ContourList[0].parent);
            Assert.Equal(("Remnant", "Offcuts"), (back.ContourList[1].type, back.ContourList[1].Group));
            Assert.Equal(new[] { 0.0, 100 }, back.ContourList[1].points.ConvertAll(p => p.x));
            Assert.Equal("Granite", back.ContourList[1].attributes.material);
            Assert.Equal(3.5, back.ContourList[1].attributes.kerf);
        }

        [Fact]
        public void AReopenedPartHasItsHolesAndTheHoleMadeAPart()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexToolSwitchTests.holes.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour part = new NestContour();
            part.points.Add(new ContourPoint(0, 0));
            part.holes = new System.Collections.Generic.List<Contour> { new Contour { points = { new ContourPoint(300, 200), new ContourPoint(700, 200) } } };
            part.subs.Add(new Contour { points = { new ContourPoint(800, 100) } });
            slab.ContourList.Add(new SlabNestContour());
            slab.ContourList.Add(part);
            form.Nest().slabs.Add(slab);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            NestContour back = Assert.Single(form.Nest().slabs).ContourList[1];
            Assert.Equal(new[] { 300.0, 700 }, Assert.Single(back.holes).points.ConvertAll(p => p.x));
            Assert.Equal(800, Assert.Single(Assert.Single(back.subs).points).x);
        }

        [Fact]
        public void AReopenedLayoutHasItsImageEnhancementSawAndDrawing()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexToolSwitchTests.settings.nest");
            form.Nest().ImageEnhancement = new Imaging.Filter(null, 3, 20, 5, 7);
            form.Nest.SawType = new SawParameters("Blade A", 14.5, 0.15, 0.25); // the saw the movement panel chose
            form.Nest().DXFPath = "kitchen.dxf";
            Assert.True(form.SaveLayout(file));

            form.Nest.SawType = SawParameters.CreateNestSaw();
            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            Imaging.Filter filter = form.Nest().ImageEnhancement;
            Assert.Equal((3, 20, 5, 7), (filter.Sharpness, filter.Contrast, filter.Brightness, filter.Presence));
            Assert.Equal(new SawParameters("Blade A", 14.5, 0.15, 0.25), form.Nest().SawParameters);
            Assert.Equal(new SawParameters("Blade A", 14.5, 0.15, 0.25), form.Nest.SawType);
            Assert.Equal("kitchen.dxf", form.Nest().DXFPath);
        }

        [Fact]
        public void ANoteOnAPartComesBackOnItAndANoteBeingEditedIsNotSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexToolSwitchTests.notes.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour part = new NestContour { type = "Remnant" };
            part.points.Add(new ContourPoint(0, 0));
            part.AddNote(new GartelioNote { Text = "edge polish" });
            slab.ContourList.Add(new SlabNestContour());
            slab.ContourList.Add(part);
            form.Nest().slabs.Add(slab);
            form.Nest().notes.Add(new GartelioNote { Text = "layout" });
            form.Nest().notes.Add(new GartelioNote { Text = "typing", Editing = true });
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            Assert.Equal("layout", Assert.Single(form.Nest().notes).Text);
            NestSlab back = Assert.Single(form.Nest().slabs);
            Assert.Empty(back.ContourList[0].GetNotes());
            Assert.Equal("edge polish", Assert.Single(back.ContourList[1].GetNotes()).Text);
        }
    }
}
