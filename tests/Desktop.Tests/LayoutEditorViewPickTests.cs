using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CounterTools;
using GarteLio;
using GarviZo;
using PririRen;
using TelneVex;
using ToolRegistry;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The editor's view hands the mouse to the current tool: a press picks the part of the layout
    /// under the cursor, and the tool changes the layout.
    /// </summary>
    public class LayoutEditorViewPickTests : OpenLayoutEditor
    {
        class HandDrivenView : D3DView
        {
            public void Down(PointF p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0)); }
            public void Move(PointF p, MouseButtons b) { OnMouseMove(new MouseEventArgs(b, 0, (int)p.X, (int)p.Y, 0)); }
            public void Up(PointF p) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0)); }
        }

        HandDrivenView ViewOf(NestSlab slab)
        {
            HandDrivenView view = new HandDrivenView { Size = new Size(400, 300) };
            form.Context3DControl = new Context3DControl { D3DView = view, Dock = DockStyle.Fill };
            form.Context3DControl.Controls.Add(view);
            form.Controls.Add(form.Context3DControl);
            form.Nest().slabs.Add(slab);
            view.FitNestView(new BoundingBox(0, 0, 3000, 1800));
            return view;
        }

        // a part from (100, 100) to (1100, 700), owned by the slab and in its list
        static NestContour PartOn(NestSlab slab)
        {
            NestContour part = TestShapes.Part(100, 100, 1100, 700);
            part.Owner = slab;
            slab.ContourList.Add(part);
            return part;
        }

        [Fact]
        public void APressOnAPartDeletesItWithTheCounterToolAndADragOnTheSlabMovesIt()
        {
            NestSlab slab = new NestSlab();
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            HandDrivenView view = ViewOf(slab);

            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<CounterPickHandler>().Single());
            PointF overPart = view.GetScreenCoordinate(new BasicPoint(600, 400));
            view.Down(overPart);
            view.Up(overPart);
            Assert.Same(outline, Assert.Single(slab.ContourList));

            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<MoveSlabPickHandler>().Single());
            PointF from = System.Drawing.Point.Round(view.GetScreenCoordinate(new BasicPoint(1500, 900)));
            PointF to = new PointF(from.X + 20, from.Y);
            view.Down(from);
            view.Move(to, MouseButtons.Left);
            view.Up(to);
            BasicVector moved = view.GetWorldCoordinate(new BasicPoint(to.X, to.Y)) - view.GetWorldCoordinate(new BasicPoint(from.X, from.Y));
            Assert.True(moved.x > 0);
            Assert.Equal(moved.x, outline.WorkingBounds.MinX, 6);
            Assert.Equal(0, outline.WorkingBounds.MinY, 6);
        }

        [Fact]
        public void APickLeftByAnotherToolIsDroppedBeforeTheNextToolPicks()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour first = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            NestContour second = Rectangle(new NestContour(), slab, 1500, 100, 2500, 700);
            HandDrivenView view = ViewOf(slab);

            // the parallel tool takes one edge of the first part and waits for the second edge
            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<ParallelTool.ParallelPickHandler>().Single());
            PointF onFirst = view.GetScreenCoordinate(new BasicPoint(600, 110));
            view.Down(onFirst);
            view.Up(onFirst);
            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<CounterPickHandler>().Single());
            PointF onSecond = view.GetScreenCoordinate(new BasicPoint(2000, 400));
            view.Down(onSecond);
            view.Up(onSecond);
            Assert.Same(first, slab.ContourList[1]);
            Assert.Equal(2, slab.ContourList.Count);
        }

        [Fact]
        public void AToolLeftWithEscapeAndChosenAgainStartsOver()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour first = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            NestContour second = Rectangle(new NestContour(), slab, 1500, 100, 2500, 700);
            HandDrivenView view = ViewOf(slab);
            ToolStripItem parallel = ((ToolStripMenuItem)form.ProductMenu.Items[1]).DropDownItems.OfType<PMToolStripMenuItem>().First(item => item.PickHandler is ParallelTool.ParallelPickHandler);

            // the first part's lower edge is taken, then the tool is left and chosen again
            parallel.PerformClick();
            PointF lower = view.GetScreenCoordinate(new BasicPoint(600, 100));
            view.Down(lower);
            view.Up(lower);
            Assert.True(form.KeyCommand(Keys.Escape));
            parallel.PerformClick();
            // the second part's left edge is the edge to move: no part turns yet
            PointF left = view.GetScreenCoordinate(new BasicPoint(1500, 400));
            view.Down(left);
            view.Up(left);
            Assert.Equal(1000, first.WorkingBounds.MaxX - first.WorkingBounds.MinX, 6);
            Assert.Equal(1000, second.WorkingBounds.MaxX - second.WorkingBounds.MinX, 6);
        }

        [Fact]
        public void APressJustOffAPartsEdgeGivesTheToolThePartAndOneOnTheSlabLeavesItsOutline()
        {
            NestSlab slab = new NestSlab();
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            HandDrivenView view = ViewOf(slab);

            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<CounterPickHandler>().Single());
            PointF edge = view.GetScreenCoordinate(new BasicPoint(600, 100));
            // the pixel under the part's lower edge, on the slab
            PointF offEdge = new PointF(edge.X, (float)System.Math.Floor(edge.Y) + 1);
            Assert.True(view.GetWorldCoordinate(new BasicPoint(offEdge.X, offEdge.Y)).y < 100);
            view.Down(offEdge);
            view.Up(offEdge);
            Assert.Same(outline, Assert.Single(slab.ContourList));
            PointF onSlab = view.GetScreenCoordinate(new BasicPoint(2000, 1200));
            view.Down(onSlab);
            view.Up(onSlab);
            Assert.Same(outline, Assert.Single(slab.ContourList));
        }

        [Fact]
        public void AToolWithNoPickToleranceTakesThePartAPixelOffItsEdge()
        {
            NestSlab slab = new NestSlab();
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = PartOn(slab);
            HandDrivenView view = ViewOf(slab);

            // orient lays the part of the picked edge along the x axis: the left edge turns it upright
            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<OrientEdgeHandlers.OrientEdgePickHandler>().Single());
            PointF edge = view.GetScreenCoordinate(new BasicPoint(100, 400));
            PointF offEdge = new PointF((float)System.Math.Ceiling(edge.X) - 1, edge.Y);
            Assert.True(view.GetWorldCoordinate(new BasicPoint(offEdge.X, offEdge.Y)).x < 100);
            view.Down(offEdge);
            view.Up(offEdge);
            Assert.Equal(1000, part.WorkingBounds.MaxY - part.WorkingBounds.MinY, 6);
            Assert.Equal(3000, outline.WorkingBounds.MaxX - outline.WorkingBounds.MinX, 6);
        }

        [Fact]
        public void AToolThatTurnsOrMovesPartsLeavesASlabsOutlineAndTurnsAPart()
        {
            NestSlab slab = new NestSlab();
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            HandDrivenView view = ViewOf(slab);
            var tools = ((ToolStripMenuItem)form.ProductMenu.Items[1]).DropDownItems.OfType<PMToolStripMenuItem>();

            // a press on the slab's background, nearest its right edge
            PointF onSlab = view.GetScreenCoordinate(new BasicPoint(2800, 900));
            foreach (ToolStripItem tool in tools.Where(item => item.PickHandler is RotateCounterHandlers.RotateCounterPickHandler || item.PickHandler is HorizontalTool.HorizontalPickHandler))
            {
                tool.PerformClick();
                view.Down(onSlab);
                view.Up(onSlab);
                Assert.Equal(3000, outline.WorkingBounds.MaxX, 6);
                Assert.Equal(1800, outline.WorkingBounds.MaxY, 6);
            }
            tools.First(item => item.PickHandler is RotateConterClockWisePickHandler).PerformClick();
            PointF onPart = view.GetScreenCoordinate(new BasicPoint(600, 400));
            view.Down(onPart);
            view.Up(onPart);
            Assert.Equal(600, part.WorkingBounds.MaxX - part.WorkingBounds.MinX, 6);
            Assert.Equal(3000, outline.WorkingBounds.MaxX, 6);
        }

        [Fact]
        public void APressOnAPlacedReservedAreaSelectsItWithTheSelectTool()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            HandDrivenView view = ViewOf(slab);
            ReservedArea area = new ReservedArea(new BasicPoint(2000, 1000), new BasicPoint(2400, 1300));
            form.generatedReservedAreas.Add(area);

            SelectReservedAreaPickHandler select = form.PickHandlers().OfType<SelectReservedAreaPickHandler>().Single();
            PickToolRegistry.ActivateHandler(select);
            PointF inArea = view.GetScreenCoordinate(new BasicPoint(2200, 1150));
            view.Down(inArea);
            view.Up(inArea);
            Assert.Same(area, select.SelectedReservedArea);
        }

        [Fact]
        public void APressOnTheLabelOfAPartsNoteOffThePartPicksTheNoteToChange()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            GartelioNote note = new GartelioNote { Text = "Polish edge", TextAnchor = new BasicPoint(600, 1000), LeaderAnchor = new BasicPoint(600, 700) };
            part.AddNote(note);
            HandDrivenView view = ViewOf(slab);

            Assert.True(form.KeyCommand(Keys.N));
            PointF onLabel = System.Drawing.Point.Round(view.GetScreenCoordinate(new BasicPoint(600, 1000)));
            view.Down(onLabel);
            view.Up(onLabel);
            Assert.Same(note, ((EditNotesPickHandler)form.CurrentHandler).Note);
        }

        [Fact]
        public void WithNoToolADragOnASlabMovesItWithItsParts()
        {
            NestSlab slab = new NestSlab();
            NestContour outline = Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour part = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            HandDrivenView view = ViewOf(slab);

            Assert.Null(form.CurrentHandler);
            PointF from = System.Drawing.Point.Round(view.GetScreenCoordinate(new BasicPoint(1500, 900)));
            PointF to = new PointF(from.X + 20, from.Y);
            view.Down(from);
            view.Move(to, MouseButtons.Left);
            view.Up(to);
            double moved = view.GetWorldCoordinate(new BasicPoint(to.X, to.Y)).x - view.GetWorldCoordinate(new BasicPoint(from.X, from.Y)).x;
            Assert.True(moved > 0);
            Assert.Equal(moved, outline.WorkingBounds.MinX, 6);
            Assert.Equal(100 + moved, part.WorkingBounds.MinX, 6);
        }

        [Fact]
        public void OrientLeftAtItsSecondStepByFileNewLaysThePartOfTheNewLayoutAlongX()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour before = PartOn(slab);
            HandDrivenView view = ViewOf(slab);

            // orient lays the part of the picked left edge along x and waits for a second edge
            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<OrientEdgeHandlers.OrientEdgePickHandler>().Single());
            PointF left = view.GetScreenCoordinate(new BasicPoint(100, 400));
            view.Down(left);
            view.Up(left);
            Assert.Equal(600, before.WorkingBounds.MaxX - before.WorkingBounds.MinX, 6);

            ((ToolStripMenuItem)form.ProductMenu.Items[0]).DropDownItems[0].PerformClick();
            NestSlab next = new NestSlab();
            Rectangle(new SlabNestContour(), next, 0, 0, 3000, 1800);
            NestContour after = PartOn(next);
            form.Nest().slabs.Add(next);
            // the new layout's left edge is the first step again: its part turns, the old one stays
            view.Down(left);
            view.Up(left);
            Assert.Equal(600, after.WorkingBounds.MaxX - after.WorkingBounds.MinX, 6);
            Assert.Equal(600, before.WorkingBounds.MaxX - before.WorkingBounds.MinX, 6);
        }

        [Fact]
        public void FileNewDropsThePlacedReservedAreasTheToolsPicksAndTheNoteShown()
        {
            NestSlab slab = new NestSlab();
            Rectangle(new SlabNestContour(), slab, 0, 0, 3000, 1800);
            NestContour before = Rectangle(new NestContour(), slab, 100, 100, 1100, 700);
            HandDrivenView view = ViewOf(slab);
            ToolStripItem newLayout = ((ToolStripMenuItem)form.ProductMenu.Items[0]).DropDownItems[0];
            form.Nest().notes.Add(new GartelioNote { Text = "Seam here" });
            form.RefreshNotes();
            ListBox notes = form.Controls.OfType<SplitContainer>().Single().Panel1.Controls[1].Controls.OfType<ListBox>().Single();
            notes.SelectedIndex = 0;
            // the parallel tool takes the left edge of the part and waits for the stationary edge
            PickToolRegistry.ActivateHandler(form.PickHandlers().OfType<ParallelTool.ParallelPickHandler>().Single());
            PointF left = view.GetScreenCoordinate(new BasicPoint(100, 400));
            view.Down(left);
            view.Up(left);

            newLayout.PerformClick();
            Assert.Equal(string.Empty, notes.Parent.Controls.OfType<TextBox>().Single().Text);
            NestSlab next = new NestSlab();
            Rectangle(new SlabNestContour(), next, 0, 0, 3000, 1800);
            NestContour after = Rectangle(new NestContour(), next, 100, 100, 1100, 700);
            form.Nest().slabs.Add(next);
            // the new layout's lower edge is the tool's first pick: no part of either layout turns
            PointF lower = view.GetScreenCoordinate(new BasicPoint(600, 100));
            view.Down(lower);
            view.Up(lower);
            Assert.Equal(1000, before.WorkingBounds.MaxX - before.WorkingBounds.MinX, 6);
            Assert.Equal(1000, after.WorkingBounds.MaxX - after.WorkingBounds.MinX, 6);

            // the select tool, current through New, finds no area placed on the layout before
            form.generatedReservedAreas.Add(new ReservedArea(new BasicPoint(2000, 1000), new BasicPoint(2400, 1300)));
            SelectReservedAreaPickHandler select = form.PickHandlers().OfType<SelectReservedAreaPickHandler>().Single();
            PickToolRegistry.ActivateHandler(select);
            newLayout.PerformClick();
            PointF inArea = view.GetScreenCoordinate(new BasicPoint(2200, 1150));
            view.Down(inArea);
            view.Up(inArea);
            Assert.Null(select.SelectedReservedArea);
        }
    }
}
