using System.Collections.Generic;
using System.Linq;
using CalvoTia;
using FENDETOSecurity;
using GarteLio;
using GarviZo;
using GarviZo.Unit;
using Gallevan;
using ObveRex;
using PririRen;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout model: reserved areas, seams, joints and notes on a layout made in the layout
    /// editor, opened behind the licence check.
    /// </summary>
    public class LayoutModelTests
    {
        private static void Near(double x, double y, BasicPoint actual) { Assert.True(new BasicPoint(x, y).SameAs(new BasicPoint(actual.x, actual.y), 1e-6), $"({x}, {y}) != {actual}"); }

        private static List<IBasicGeometry> Rectangle(double x0, double y0, double x1, double y1)
        {
            var c = new[] { new BasicPoint(x0, y0), new BasicPoint(x1, y0), new BasicPoint(x1, y1), new BasicPoint(x0, y1) };
            return Enumerable.Range(0, 4).Select(i => (IBasicGeometry)new BasicLine(c[i], c[(i + 1) % 4])).ToList();
        }

        [Fact]
        public void ReservedAreasAreGeneratedMovedByTheirAnchorAndClonedWithTheirPolygon()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                mainForm.OpenProduct(new TelneVexCreator());
                var form = Assert.IsType<TelneVexForm>(mainForm.ProductControl());
                form.resAreaPatterns.Add(new BasicPoint(300, 200));
                form.resAreaPatterns.Add(new BasicPoint(500, 400));
                form.ExecuteGenerateReservedAreas();

                ReservedArea second = form.generatedReservedAreas[1];
                Assert.Equal(500 * 400, second.Area.Area, 6);
                Assert.Equal(4, second.Polygon.Points.Count);
                Assert.Equal(500 * 400, ((FenreLor.Contour)second).Area, 6);

                // A pick on the corner (800, 400) takes that anchor; dragging it 100 right pulls the
                // corner out and leaves the others.
                var corner = new BasicPickVector(new BasicPoint(800, 400, 10), new BasicPoint(800, 400, -10));
                second.Begin(corner, FenreLor.InteractionFlags.NormalDrag);
                var to = new BasicPickVector(new BasicPoint(900, 400, 10), new BasicPoint(900, 400, -10));
                Assert.True(second.Interact(corner, to, FenreLor.InteractionFlags.NormalDrag, 1));
                second.End(to, FenreLor.InteractionFlags.NormalDrag);
                Near(900, 400, second.Polygon.ToPoints()[2]);
                Near(300, 0, second.Polygon.ToPoints()[0]);
                Assert.Equal(500 * 400 + 100 * 400 / 2, second.Area.Area, 6);
                Assert.True(second.WorkingBounds.ContainsPoint(new BasicPoint(899, 399)));

                var clone = (ReservedArea)second.Clone();
                Assert.Equal(second.Polygon.ToPoints().Select(p => p.x), clone.Polygon.ToPoints().Select(p => p.x));
                clone.MovePickedAnchor(new BasicVector(0, 50, 0));
                Near(900, 400, second.Polygon.ToPoints()[2]);
                Near(900, 450, clone.Polygon.ToPoints()[2]);
            }
        }

        [Fact]
        public void ASeamSplitsAPartInTwo()
        {
            // A 50 x 30 part; the seam crosses it upright 20 along its bottom edge.
            var contour = new SeamNestContour { Geometries = Rectangle(0, 0, 50, 30), UniqueID = 7 };
            var parameters = new DynamicSeamParameters { PlateWidth = 60, PlateThickness = 4, StudCount = 2, Size = new TParameter(5), Language = "de-DE" };
            parameters.SetSeamLocation(contour.Geometries[0], new TParameter(0.4));
            var seam = new DynamicSeamGeometry(parameters) { SeamID = "S1" };
            seam.WorkingTransform = BasicMatrix.MakeTranslation(20, 0, 0) * BasicMatrix.CreateAngleAxis(90, 0, 0, 1);
            seam.Rebuild();

            var change = new CompositeStateChange();
            contour.StartTransaction(change);
            contour.AddSeam(seam);
            contour.EndTransaction();
            List<NestContour> pieces = contour.Children;
            Assert.Equal(2, pieces.Count);
            Assert.Equal(new[] { 20.0 * 30, 30.0 * 30 }, pieces.Select(p => ((FenreLor.Contour)p).Area).OrderBy(a => a).Select(a => System.Math.Round(a, 6)));
            Assert.True(contour.HasChild(8) && contour.HasChild(9) && !contour.HasChild(7));
            Assert.All(contour.SeamChildren.ToArray(), child => Assert.True(child.SeamAssociations.Contains("S1")));

            // Undoing the seam leaves the part whole; redoing cuts it again.
            change.Revert();
            Assert.Empty(contour.Children);
            change.Update();
            Assert.Equal(2, contour.Children.Count);
            contour.RemoveSeam(seam);
            Assert.Empty(contour.Children);
        }

        [Fact]
        public void AJointJoinsTwoParts()
        {
            // The working part's top edge is laid on the base part's right edge, head to tail.
            var basePart = new NestContour(Rectangle(0, 0, 100, 50)) { UniqueID = 1 };
            var workingPart = new NestContour(Rectangle(300, 200, 340, 260)) { UniqueID = 2 };
            var joint = new Joint { BaseContour = basePart, BaseEntityIndex = 1, BaseEntityLocation = new TParameter(0), WorkingContour = workingPart, WorkingEntityIndex = 2, WorkingEntityLocation = new TParameter(1) };

            BasicMatrix snap = joint.ApplySnap();
            Assert.True(joint.SnapValid);
            workingPart.ApplyWorkingTransform();
            // The working part lies beside the base part, its edge on (100, 0) - (100, 40).
            Near(100, 0, workingPart.Geometries[2].EndPoint);
            Near(100, 40, workingPart.Geometries[2].StartPoint);
            Assert.Equal(100, workingPart.WorkingBounds.MinX, 6);
            Assert.Equal(160, workingPart.WorkingBounds.MaxX, 6);
            Assert.Equal(0, workingPart.WorkingBounds.MinY, 6);

            // The user's move along the joint is undone with the transaction.
            var change = new CompositeStateChange();
            joint.StartTransaction(change);
            joint.MoveY = new Millimeter(5);
            joint.EndTransaction();
            Assert.Equal(5, (double)joint.MoveY, 9);
            change.Revert();
            Assert.Equal(0, (double)joint.MoveY, 9);
        }

        [Fact]
        public void ANoteKeepsItsTextThroughUndo()
        {
            var part = new NestContour(Rectangle(0, 0, 100, 50));
            var note = new GartelioNote { Text = "Polish edge", TextAnchor = new BasicPoint(10, 10), Editing = true };
            var change = new CompositeStateChange();
            part.StartTransaction(change);
            part.AddNote(note);
            var edited = new GartelioNote(note) { Text = "Polish both edges" };
            Assert.True(edited.Editing);
            part.ModifyNote(note, edited);
            part.EndTransaction();
            Assert.Equal("Polish both edges", Assert.Single(part.GetNotes()).Text);

            change.Revert();
            Assert.Empty(part.GetNotes());
            change.Update();
            Assert.Equal("Polish both edges", Assert.Single(part.GetNotes()).Text);
            // Undoing only the edit brings the first text back.
            change[1].Revert();
            Assert.Equal("Polish edge", Assert.Single(part.GetNotes()).Text);
        }
        [Fact]
        public void ASlabChangeIsUndone()
        {
            var slab = new NestSlab { Identifier = 12 };
            var change = new CompositeStateChange();
            slab.StartTransaction(change);
            Assert.True(slab.Update(new PropertyStateChange(slab, nameof(NestSlab.BackgroundSlab), false, true)));
            Assert.False(slab.Update(new PropertyStateChange(slab, "NoSuchProperty", 1, 2)));
            slab.EndTransaction();
            Assert.True(slab.BackgroundSlab);
            change.Revert();
            Assert.False(slab.BackgroundSlab);
            Assert.Equal(12, slab.Identifier);
        }

        [Fact]
        public void LayersShowAndHide()
        {
            using (var layers = new TelneVexLayerManager())
            {
                bool? told = null;
                layers.NotesLayer.OnVisibleChanged += (sender, visible) => told = visible;
                Assert.True(layers.NotesVisible);

                layers.NotesVisible = false;
                Assert.False(layers.NotesVisible);
                Assert.False(layers.NotesLayer.Visible);
                Assert.False(told);
                Assert.True(layers.MarkupVisible);

                layers.NotesVisible = true;
                Assert.True(layers.NotesVisible);
                Assert.True(told);
            }
        }

        [Fact]
        public void ADxfWrittenFromALayoutReadsBack()
        {
            // A layout made in the editor: its generated reserved areas, and a part with a rounded
            // corner and a note, written on a layer of its own.
            MainForm.Hasp = new Security();
            var layout = new List<IBasicGeometry>();
            using (MainForm mainForm = new MainForm())
            {
                mainForm.OpenProduct(new TelneVexCreator());
                var form = (TelneVexForm)mainForm.ProductControl();
                form.resAreaPatterns.Add(new BasicPoint(300, 200));
                form.ExecuteGenerateReservedAreas();
                layout.AddRange(form.generatedReservedAreas[0].Geometries);
            }
            var outline = Rectangle(0, 0, 100, 50);
            outline[1] = new BasicLine(new BasicPoint(100, 0), new BasicPoint(100, 40));
            outline.Insert(2, new BasicArc(new BasicPoint(90, 40), new BasicPoint(100, 40), new BasicPoint(90, 50), BasicVector.UnitZ));
            outline[3] = new BasicLine(new BasicPoint(90, 50), new BasicPoint(0, 50));
            var part = new NestContour(outline);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "layout-" + System.Guid.NewGuid() + ".dxf");
            try
            {
                var writer = new ZENTAREN.DXFFile(path) { WriteLayer = "Parts" };
                Assert.True(writer.InitWrite());
                Assert.True(writer.WriteGeometry(part.Geometries));
                Assert.True(writer.WriteGeometry(layout));
                Assert.True(writer.WriteNote(new Note { Text = "Polish %%c 10", TextAnchor = new BasicPoint(20, 20) }));
                Assert.True(writer.WriteComment("written by a test", new BasicPoint(0, 0)));
                Assert.True(writer.FinishWrite());

                var read = new List<IBasicGeometry>();
                var notes = new List<Note>();
                var reader = new ZENTAREN.DXFFile(path);
                reader.GeometryHandler += read.Add;
                reader.DataHandler += data => notes.AddRange(data.OfType<Note>());
                Assert.True(reader.Read());

                Assert.Equal(9, read.Count);
                var written = part.Geometries.Concat(layout).ToList();
                for (int i = 0; i < 9; i++)
                {
                    Near(written[i].StartPoint.x, written[i].StartPoint.y, read[i].StartPoint);
                    Near(written[i].EndPoint.x, written[i].EndPoint.y, read[i].EndPoint);
                    Assert.Equal("Parts", ((AbstractGeometryAttributeProvider)read[i])[ZENTAREN.DXFFile.DXFLayerID]);
                }
                Assert.Equal(10, Assert.IsType<Arc>(read[2]).Radius, 9);
                Assert.Equal(new FenreLor.Contour(part.Geometries).Area, new FenreLor.Contour(read.Take(5).ToList()).Area, 6);
                Assert.Equal(300 * 200, new FenreLor.Contour(read.Skip(5).ToList()).Area, 6);
                // The comment's layer is passed over; the note's diameter code is decoded.
                Assert.Equal("Polish \u2300 10", Assert.Single(notes).Text);

                // An inch file is scaled back to millimetres on reading.
                ZENTAREN.DXFFile.WriteGeometry(path, new BasicLine(new BasicPoint(0, 0), new BasicPoint(254, 0)), true);
                read.Clear();
                var inches = new ZENTAREN.DXFFile(path) { UnitStyle = ZENTAREN.DXFFile.UnitOptions.UnitlessInch };
                inches.GeometryHandler += read.Add;
                Assert.True(inches.Read());
                Assert.Equal(254, Assert.Single(read).Length, 9);
                Assert.False(new ZENTAREN.DXFFile(path + ".missing").Read());
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void ANoteOfAnInchDxfReadsBackWhereItWasWritten()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "note-" + System.Guid.NewGuid() + ".dxf");
            try
            {
                var writer = new ZENTAREN.DXFFile(path) { IsMetric = false };
                Assert.True(writer.InitWrite());
                Assert.True(writer.WriteNote(new Note { Text = "Sink", TextAnchor = new BasicPoint(254, 0) }));
                Assert.True(writer.FinishWrite());

                var notes = new List<Note>();
                var reader = new ZENTAREN.DXFFile(path) { IsMetric = false };
                reader.DataHandler += data => notes.AddRange(data.OfType<Note>());
                Assert.True(reader.Read());
                Assert.Equal(254, Assert.Single(notes).TextAnchor.x, 9);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
