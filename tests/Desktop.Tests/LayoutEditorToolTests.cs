using System;
using FENDETOSecurity;
using Gallevan;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CounterTools;
using FenreLor;
using GarteLio;
using GarviZo;
using GarviZo.Unit;
using ParallelTool;
using PririRen;
using TelneVex;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's pick tools, each activated through the registry the editor form
    /// registers them with, acting on a layout of plain parts.
    /// </summary>
    public class LayoutEditorToolTests : OpenLayoutEditor
    {
        static Contour Rectangle(double x0, double y0, double x1, double y1)
        {
            return new Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(x0, y0), new BasicPoint(x1, y0)),
                new BasicLine(new BasicPoint(x1, y0), new BasicPoint(x1, y1)),
                new BasicLine(new BasicPoint(x1, y1), new BasicPoint(x0, y1)),
                new BasicLine(new BasicPoint(x0, y1), new BasicPoint(x0, y0)),
            });
        }

        static Pick At(object picked, double x, double y)
        {
            return new Pick(picked, -1, new BasicPickVector(new BasicPoint(x, y, 10), new BasicPoint(x, y, 0)), 0) { worldPosition = new BasicPoint(x, y) };
        }

        static Pick OnEdge(IBasicGeometry edge)
        {
            BasicPoint p = edge.StartPoint;
            return new Pick(edge, new TParameter(0), null, new BasicPickVector(new BasicPoint(p.X, p.Y, 10), p), 0);
        }

        static AbstractPickHandler Activate(TelneVexForm form, PMTool tool)
        {
            PickToolRegistry.RegisterTool(tool);
            List<AbstractPickHandler> handlers = null;
            PickToolRegistry.CollectHandlers(form, ref handlers);
            Assert.Contains(tool.PickHandler, handlers);
            PickToolRegistry.ActivateHandler(tool.PickHandler);
            Assert.Same(tool.PickHandler, PickToolRegistry.GetCurrentHandler());
            return tool.PickHandler;
        }

        static bool Pick(AbstractPickHandler handler, PickList picks, Pick pick)
        {
            picks.AddPick(pick);
            return handler.HandlePick(picks);
        }

        [Fact]
        public void RotateToolsTurnThePickedPartAboutItsCentreAndTheRegistryKeepsOneToolCurrent()
        {
            var part = Rectangle(0, 0, 200, 100);
            var half = new RotateClockWisePickHandler.PMRotateClockWiseToolStripMenuItem { PickHandler = new RotateClockWisePickHandler() };
            var quarter = new RotateConterClockWisePickHandler.PMRotateConterClockWiseToolStripMenuItem { PickHandler = new RotateConterClockWisePickHandler() };

            AbstractPickHandler handler = Activate(form, half);
            Assert.Same(form, handler.PMForm);
            Assert.True(handler.IsActive);
            Assert.NotNull(handler.CommandName);
            var picks = new PickList();
            // a bare ray picks nothing: the tool drops it and waits
            picks.AddPick(new Pick(new BasicPickVector(new BasicPoint(0, 0, 1), BasicPoint.ORIGIN)));
            handler.HandlePick(picks);
            Assert.Equal(0, picks.Count);
            Pick(handler, picks, At(part, 10, 10));
            Assert.Equal(0, picks.Count);
            Assert.Equal(200, part.Geometries[0].StartPoint.X, 6);
            Assert.Equal(100, part.Geometries[0].StartPoint.Y, 6);

            handler = Activate(form, quarter);
            Assert.False(half.PickHandler.IsActive);
            Assert.True(quarter.Checked);
            Assert.False(half.Checked);
            Pick(handler, picks, At(part, 10, 10));
            BoundingBox box = part.WorkingBounds;
            Assert.Equal(50, box.MinX, 6);
            Assert.Equal(150, box.MaxX, 6);
            Assert.Equal(-50, box.MinY, 6);
            Assert.Equal(150, box.MaxY, 6);

            PickToolRegistry.DeactivateHandler(handler);
            Assert.Null(PickToolRegistry.GetCurrentHandler());
            PickToolRegistry.RemoveHandler(handler);
            PickToolRegistry.RemoveHandler(half.PickHandler);
            Assert.Null(PickToolRegistry.FindToolForHandler(handler));
        }

        [Fact]
        public void PicksAreReadStepByStepAndEscapeStartsTheToolOver()
        {
            var part = Rectangle(0, 0, 200, 100);
            var handler = new ParallelPickHandler();
            var picks = new PickList();
            picks.AddPick(new Pick(new BasicPickVector(new BasicPoint(0, 0, 1), BasicPoint.ORIGIN)));
            picks.AddPick(OnEdge(part.Geometries[0]));
            picks.AddPick(OnEdge(part.Geometries[1]));

            // the bare ray is no step: the first step is the first edge
            Assert.Same(part.Geometries[0], handler.GetRealPick(picks, 0).entity);
            Assert.False(handler.GetRealPick(picks, 2).Valid);
            int index = 0;
            Assert.Same(part.Geometries[0], handler.GetNextRealPick(picks, ref index).entity);
            Assert.Same(part.Geometries[1], handler.GetNextRealPick(picks, ref index).entity);
            Assert.False(handler.GetNextRealPick(picks, ref index).Valid);
            Assert.True(handler.ConstraintsMet(picks));

            Assert.False(handler.ProcessKey(Keys.A, picks, default(Pick)));
            Assert.True(handler.ProcessKey(Keys.Escape, picks, default(Pick)));
            Assert.Equal(0, picks.Count);
            Assert.False(handler.ConstraintsMet(picks));
        }

        [Fact]
        public void MoveSlabDragsThePickedSlabUntilTheMouseIsReleased()
        {
            var slab = Rectangle(0, 0, 3000, 1800);
            var handler = new MoveSlabPickHandler { PMForm = form };
            PickToolRegistry.ActivateHandler(handler);
            var picks = new PickList();

            Assert.False(handler.MouseMove(picks, null, new BasicVector(5, 5)));
            Pick(handler, picks, At(slab, 100, 100));
            Assert.True(handler.IsDragging());
            Assert.True(handler.MouseMove(picks, null, new BasicVector(10, 20)));
            Assert.True(handler.MouseMove(picks, null, new BasicVector(5, 0)));
            Assert.True(handler.MouseUp(picks, null, false));
            Assert.False(handler.MouseMove(picks, null, new BasicVector(99, 99)));
            Assert.Equal(15, slab.WorkingBounds.MinX, 6);
            Assert.Equal(20, slab.WorkingBounds.MinY, 6);
            PickToolRegistry.RemoveHandler(handler);
        }

        [Fact]
        public void ANoteIsAnchoredLabelledTypedAndLaterEdited()
        {
            var part = Rectangle(0, 0, 200, 100);
            var handler = new EditNotesPickHandler();
            Activate(form, new EditNotesPickHandler.NotesMenuItem { PickHandler = handler });
            var picks = new PickList();

            Pick(handler, picks, At(part, 50, 50));
            GartelioNote note = handler.Note;
            Assert.Equal(50, note.LeaderAnchor.X);
            Pick(handler, picks, At(null, 80, 90));
            Assert.Equal(90, note.TextAnchor.Y);
            foreach (Keys key in new[] { Keys.H, Keys.I, Keys.Space, Keys.D2 })
                Assert.True(handler.ProcessKey(key, picks, default(Pick)));
            Assert.Equal("hi 2", note.Text);
            Assert.True(handler.ProcessKey(Keys.Enter, picks, default(Pick)));
            Assert.Null(handler.Note);
            Assert.False(handler.IsEditing());

            // picking the note again opens it for a change
            Pick(handler, picks, At(note, 80, 90));
            Assert.Same(note, handler.Note);
            Assert.True(handler.IsEditing());
            handler.ProcessKey(Keys.Back, picks, default(Pick));
            handler.ProcessKey(Keys.Back, picks, default(Pick));
            handler.ProcessKey(Keys.Enter, picks, default(Pick));
            Assert.Equal("hi", note.Text);
            PickToolRegistry.RemoveHandler(handler);
        }

        [Fact]
        public void FillHoleTurnsThePickedHoleIntoAPartAndCounterDeleteRemovesTheCounter()
        {
            var part = Rectangle(0, 0, 1000, 600);
            var sink = Rectangle(300, 200, 700, 400).ToContour();
            var cooktop = Rectangle(800, 100, 900, 500).ToContour();
            part.holes = new List<Contour> { sink, cooktop };
            var fill = new FillHoleHandler();
            Activate(form, new FillHoleHandler.HoleToPartMenuItem { PickHandler = fill });
            var picks = new PickList();

            Pick(fill, picks, At(part, 10, 10)); // not in a hole
            Assert.Equal(2, part.holes.Count);
            Pick(fill, picks, At(part, 500, 300));
            Assert.Same(cooktop, Assert.Single(part.holes));
            Assert.Equal(400, Assert.Single(part.subs).GetBoundingBox().Width, 6);

            var other = Rectangle(2000, 0, 2500, 600);
            var layout = new List<Contour> { part, other };
            var delete = new CounterPickHandler();
            Activate(form, new CounterPickHandler.DeleteCounterMenuItem { PickHandler = delete });
            Assert.False(fill.IsActive);
            picks.Owner = layout;
            Pick(delete, picks, At(other, 2100, 100));
            Assert.Same(part, Assert.Single(layout));
            PickToolRegistry.RemoveHandler(fill);
            PickToolRegistry.RemoveHandler(delete);
        }

        [Fact]
        public void EdgeToolsTurnTheMovingPartUntilItsEdgeLinesUpWithTheStationaryOne()
        {
            var stationary = Rectangle(0, 0, 1000, 600);
            var moving = new Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 1000), new BasicPoint(100, 1100)),
                new BasicLine(new BasicPoint(100, 1100), new BasicPoint(0, 1200)),
                new BasicLine(new BasicPoint(0, 1200), new BasicPoint(0, 1000)),
            });
            var handler = new ParallelPickHandler();
            Activate(form, new ParallelPickHandler.ParallelMenuItem { PickHandler = handler });
            var picks = new PickList();

            Pick(handler, picks, At(moving, 0, 1000)); // not an edge: dropped
            Assert.Equal(0, picks.Count);
            Pick(handler, picks, OnEdge(moving.Geometries[0]));
            Assert.Equal(1, picks.Count);
            Pick(handler, picks, OnEdge(stationary.Geometries[1]));
            Assert.Equal(0, picks.Count);
            IBasicGeometry edge = moving.Geometries[0];
            // the smallest turn: the 45 degree edge stands upright, square to the x axis
            Assert.Equal(edge.StartPoint.X, edge.EndPoint.X, 6);
            Assert.Equal(0, edge.StartPoint.X, 6);
            Assert.Equal(1000, edge.StartPoint.Y, 6);
            PickToolRegistry.RemoveHandler(handler);

            // colinear: the part moves on until the edge lies on the stationary edge's line
            var colinear = new AlignColinearHandlers.AlignColinearPickHandler();
            Activate(form, new AlignColinearHandlers.AlignColinearPickHandler.AlignColinearMenuItem { PickHandler = colinear });
            Pick(colinear, picks, OnEdge(moving.Geometries[0]));
            Pick(colinear, picks, OnEdge(stationary.Geometries[1]));
            edge = moving.Geometries[0];
            Assert.Equal(1000, edge.StartPoint.X, 6);
            Assert.Equal(1000, edge.EndPoint.X, 6);
            Assert.Equal(1000, edge.StartPoint.Y, 6);
            PickToolRegistry.RemoveHandler(colinear);

            // common line: the picked points meet and the edges share the line
            var common = new CommonLine();
            Activate(form, new CommonLine.CLMI { PickHandler = common });
            Pick(common, picks, At(moving, 0, 0)); // not an edge: dropped
            Pick(common, picks, OnEdge(moving.Geometries[0]));
            Pick(common, picks, OnEdge(stationary.Geometries[0]));
            edge = moving.Geometries[0];
            Assert.Equal(0, edge.StartPoint.X, 6);
            Assert.Equal(0, edge.StartPoint.Y, 6);
            Assert.Equal(0, edge.EndPoint.Y, 6);
            PickToolRegistry.RemoveHandler(common);
        }

        [Fact]
        public void OrientLaysThePartAlongTheFirstEdgeThenTheSecondAndOTurnsItOver()
        {
            var part = new Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(300, 400)),
                new BasicLine(new BasicPoint(300, 400), new BasicPoint(0, 400)),
                new BasicLine(new BasicPoint(0, 400), new BasicPoint(0, 0)),
            });
            var guide = Rectangle(1000, 0, 2000, 500);
            var handler = new OrientEdgeHandlers.OrientEdgePickHandler();
            Activate(form, new OrientEdgeHandlers.OrientEdgePickHandler.OrientPartMenuItem { PickHandler = handler });
            var picks = new PickList();

            Pick(handler, picks, OnEdge(part.Geometries[0]));
            IBasicGeometry edge = part.Geometries[0];
            Assert.Equal(500, edge.EndPoint.X, 6); // the 500 long edge now runs along x
            Assert.Equal(0, edge.EndPoint.Y, 6);
            Pick(handler, picks, OnEdge(guide.Geometries[1]));
            edge = part.Geometries[0];
            Assert.Equal(edge.StartPoint.X, edge.EndPoint.X, 6);
            Assert.Equal(0, picks.Count);

            BasicPoint end = part.Geometries[0].EndPoint;
            BasicPoint centre = part.WorkingBounds.Centroid;
            Assert.True(handler.ProcessKey(Keys.O, picks, default(Pick)));
            Assert.Equal(2 * centre.Y - end.Y, part.Geometries[0].EndPoint.Y, 6);
            Assert.False(handler.ProcessKey(Keys.P, picks, default(Pick)));
            PickToolRegistry.RemoveHandler(handler);
        }

        [Fact]
        public void ALocationMarkIsPlacedOnThePickedPartAndDraggedInEditMode()
        {
            var part = new NestContour(Rectangle(0, 0, 1000, 600).Geometries);
            var handler = new LocationMarkPickHandler();
            Activate(form, new LocationMarkPickHandler.PickHandlerMenuItem { PickHandler = handler });
            var picks = new PickList();

            Pick(handler, picks, At(part, 500, 10));
            TargetGeometry mark = handler.drawingOn;
            Assert.Same(part, mark.contour);
            Assert.Equal(500, mark.WorkingBounds.Centroid.X, 6);
            Assert.Equal(0, mark.WorkingBounds.Centroid.Y, 6); // on the outline, nearest the pick

            handler.EnterToolMode(true);
            Pick(handler, picks, At(part, 500, 0));
            Assert.Same(mark, handler.drawingOn);
            Assert.True(handler.MouseMove(picks, null, new BasicVector(0, 50)));
            handler.MouseUp(picks, null, false);
            Assert.False(handler.MouseMove(picks, null, new BasicVector(0, 50)));
            Assert.Equal(50, mark.WorkingBounds.Centroid.Y, 6);
            PickToolRegistry.RemoveHandler(handler);
        }

        [Fact]
        public void CuttingGeometryPickedFirstBecomesTheSawBoundaryOfTheCounterPickedSecond()
        {
            var counter = new NestContour { UniqueID = 7 };
            var geometry = new NestContour { UniqueID = 9 };
            var handler = new CuttingGeometryHandlers.CuttingGeometryPickHandler();
            Activate(form, new CuttingGeometryHandlers.CuttingGeometryPickHandler.SawBoundaryMenuItem { PickHandler = handler });
            var picks = new PickList();

            Pick(handler, picks, At(geometry, 0, 0));
            Pick(handler, picks, At(Rectangle(0, 0, 1, 1), 0, 0)); // not a layout part: dropped
            Assert.False(geometry.IsSawBoundary);
            Pick(handler, picks, At(counter, 0, 0));
            Assert.True(geometry.IsSawBoundary);
            Assert.Equal(7, geometry.ParentID);
            Assert.False(counter.IsSawBoundary);
            PickToolRegistry.RemoveHandler(handler);
        }

        [Fact]
        public void AReservedAreaIsPlacedFromTheSelectedPatternAndThenSelected()
        {
            var slab = Rectangle(0, 0, 3000, 1800);
            var place = new PrimimaticPickHandler { PMForm = form };
            var select = new SelectReservedAreaPickHandler { PMForm = form };
            var picks = new PickList();

            PickToolRegistry.ActivateHandler(place);
            Pick(place, picks, At(slab, 100, 100)); // no pattern selected: nothing placed
            Assert.Empty(form.generatedReservedAreas);
            form.resAreaPatterns.Add(new BasicPoint(300, 200));
            form.selectedPatternIndex = 0;
            Pick(place, picks, At(slab, 100, 100));
            ReservedArea area = Assert.Single(form.generatedReservedAreas);

            PickToolRegistry.ActivateHandler(select);
            Assert.False(place.IsActive);
            Assert.Equal(1, select.InteractiveGeometry.Count);
            Pick(select, picks, At(slab, 50, 50)); // the slab is not a reserved area
            Assert.Null(select.SelectedReservedArea);
            Pick(select, picks, At(area, 150, 150));
            Assert.Same(area, select.SelectedReservedArea);
            PickToolRegistry.DeactivateHandler(select);
            Assert.Null(select.SelectedReservedArea);
        }
    }
}
