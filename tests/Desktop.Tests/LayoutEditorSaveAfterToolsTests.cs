using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenreLor;
using GarteLio;
using GarviZo;
using PririRen;
using TelneVex;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// A layout made in the editor, changed with the form's own tools and saved: the file keeps
    /// where the tools put its slabs and parts, and a reopened part has its sides again.
    /// </summary>
    public class LayoutEditorSaveAfterToolsTests : OpenLayoutEditor
    {
        static void Pick(AbstractPickHandler handler, PickList picks, object picked, double x, double y)
        {
            picks.AddPick(new Pick(picked, -1, new BasicPickVector(new BasicPoint(x, y, 10), new BasicPoint(x, y, 0)), 0) { worldPosition = new BasicPoint(x, y) });
            handler.HandlePick(picks);
        }

        [Fact]
        public void ASlabMovedAndAPartTurnedAfterASaveAreSavedWhereTheyNowStand()
        {
            string file = Path.Combine(Path.GetTempPath(), "LayoutEditorSaveAfterToolsTests.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            form.Nest().slabs.Add(slab);
            Assert.True(form.SaveLayout(file));

            AbstractPickHandler move = form.PickHandlers().OfType<MoveSlabPickHandler>().Single();
            PickToolRegistry.ActivateHandler(move);
            var picks = new PickList();
            Pick(move, picks, outline, 10, 10);
            move.MouseMove(picks, null, new BasicVector(10, 20));
            move.MouseUp(picks, null, false);
            AbstractPickHandler turn = form.PickHandlers().OfType<RotateConterClockWisePickHandler>().Single();
            PickToolRegistry.ActivateHandler(turn);
            Pick(turn, picks, part, 150, 150);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            List<NestContour> back = Assert.Single(form.Nest().slabs).ContourList;
            BoundingBox slabBox = new BoundingBox(back[0].points);
            Assert.Equal(10, slabBox.MinX, 6);
            Assert.Equal(20, slabBox.MinY, 6);
            // the part on the slab went with it, then turned about its centre
            BoundingBox partBox = new BoundingBox(back[1].points);
            Assert.Equal(310, partBox.MinX, 6);
            Assert.Equal(-80, partBox.MinY, 6);
            Assert.Equal(920, partBox.MaxY, 6);
            // the reopened part has its sides back, for the view and the tools
            Assert.Equal(4, back[1].Geometries.Count);
            Assert.Equal(310, back[1].WorkingBounds.MinX, 6);
            Assert.Equal(920, back[1].WorkingBounds.MaxY, 6);
        }

        [Fact]
        public void AHoleTurnedIntoAPartMovesWithItsSlabAndIsSavedThere()
        {
            string file = Path.Combine(Path.GetTempPath(), "LayoutEditorHoleToPart.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            part.holes = new List<Contour> { new Contour { points = new[] { new ContourPoint(400, 300), new ContourPoint(700, 300), new ContourPoint(700, 500), new ContourPoint(400, 500) }.ToList() } };
            form.Nest().slabs.Add(slab);

            var picks = new PickList();
            AbstractPickHandler fill = form.PickHandlers().OfType<FillHoleHandler>().Single();
            PickToolRegistry.ActivateHandler(fill);
            Pick(fill, picks, part, 550, 400);
            AbstractPickHandler move = form.PickHandlers().OfType<MoveSlabPickHandler>().Single();
            PickToolRegistry.ActivateHandler(move);
            Pick(move, picks, outline, 10, 10);
            move.MouseMove(picks, null, new BasicVector(10, 20));
            move.MouseUp(picks, null, false);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            Contour sub = Assert.Single(form.Nest().slabs.Single().ContourList[1].subs);
            Assert.Equal(410, sub.GetBoundingBox().MinX, 6);
            Assert.Equal(320, sub.GetBoundingBox().MinY, 6);
        }

        [Fact]
        public void ANotePickedToChangeIsSavedWithItsPart()
        {
            string file = Path.Combine(Path.GetTempPath(), "LayoutEditorNotePicked.nest");
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            GartelioNote note = new GartelioNote { Text = "ab", TextAnchor = new BasicPoint(500, 500), LeaderAnchor = new BasicPoint(300, 300) };
            part.AddNote(note);
            form.Nest().slabs.Add(slab);
            Assert.True(form.KeyCommand(Keys.N));
            Pick(form.CurrentHandler, new PickList(), note, 500, 500);
            Assert.Same(note, ((EditNotesPickHandler)form.CurrentHandler).Note);
            Assert.True(form.SaveLayout(file));

            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            Assert.Equal("ab", Assert.Single(form.Nest().slabs.Single().ContourList[1].GetNotes()).Text);
        }

        [Fact]
        public void CtrlSInTheMainWindowSavesTheLayoutToItsFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "LayoutEditorCtrlS.nest");
            Assert.True(form.SaveLayout(file));
            form.Nest().notes.Add(new GartelioNote { Text = "saved by key" });
            // Ctrl+S as a key press (WM_KEYDOWN) reaches the main window's command keys
            object[] key = { Message.Create(form.Handle, 0x100, (IntPtr)Keys.S, IntPtr.Zero), Keys.Control | Keys.S };
            Assert.True((bool)typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mainForm, key));
            Assert.True(form.OpenLayout(file));
            File.Delete(file);
            Assert.Equal("saved by key", Assert.Single(form.Nest().notes).Text);
        }

        [Fact]
        public void KeysFromTheHostTypeTheNoteTheNotesToolIsAdding()
        {
            NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            Assert.True(form.KeyCommand(Keys.N));
            AbstractPickHandler notes = form.CurrentHandler;
            var picks = new PickList();
            Pick(notes, picks, part, 500, 500);
            Pick(notes, picks, null, 600, 600);
            foreach (Keys key in new[] { Keys.N, Keys.O, Keys.Enter })
                Assert.True(form.KeyCommand(key));
            Assert.Same(notes, form.CurrentHandler);
            Assert.Equal("no", Assert.Single(part.GetNotes()).Text);
        }

        [Fact]
        public void KeysTypedInTheNotesPanelSwitchNoTool()
        {
            mainForm.Show();
            TextBox noteText = form.Controls.OfType<SplitContainer>().Single().Panel1.Controls.OfType<GroupBox>().Single(box => box.Text == "Notes").Controls.OfType<TextBox>().Single();
            Assert.True(noteText.Focus());
            foreach (Keys key in new[] { Keys.R, Keys.N, Keys.Delete })
                Assert.False(form.KeyCommand(key));
            Assert.Null(form.CurrentHandler);
        }
    }
}
