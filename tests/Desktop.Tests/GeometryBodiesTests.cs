using System.Collections.Generic;
using GarviZo;
using ObveRex;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class GeometryBodiesTests
    {
        [Fact]
        public void LinesReadFromDxfKeepTheirLayerWhenOffsetBrokenOrMoved()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "line-" + System.Guid.NewGuid() + ".dxf");
            try
            {
                var writer = new ZENTAREN.DXFFile(path) { WriteLayer = "Parts" };
                Assert.True(writer.InitWrite());
                Assert.True(writer.WriteGeometry(new List<IBasicGeometry> { new BasicLine(new BasicPoint(0, 0), new BasicPoint(100, 0)) }));
                Assert.True(writer.FinishWrite());
                var read = new List<IBasicGeometry>();
                var reader = new ZENTAREN.DXFFile(path);
                reader.GeometryHandler += read.Add;
                Assert.True(reader.Read());
                var line = Assert.IsType<Line>(Assert.Single(read));

                BasicVector z = BasicVector.UnitZ;
                var offset = Assert.IsType<Line>(line.GetOffset(5, ref z));
                Assert.Equal(-5, offset.StartPoint.y, 9);
                Assert.Equal("Parts", offset[ZENTAREN.DXFFile.DXFLayerID]);

                var halves = line.Break(new List<GarviZo.Unit.TParameter> { new GarviZo.Unit.TParameter(0.25) });
                Assert.Equal(2, halves.Count);
                Assert.All(halves, h => Assert.Equal("Parts", ((Line)h)[ZENTAREN.DXFFile.DXFLayerID]));

                var moved = (Line)line.BuildWithEnd(new BasicPoint(40, 30));
                Assert.Equal(50, moved.Length, 9);
                Assert.Equal("Parts", moved[ZENTAREN.DXFFile.DXFLayerID]);

                // Projection clamps to the segment only when asked, and moves the point given.
                BasicPoint p = new BasicPoint(120, 7);
                Assert.Equal(100, line.Project(ref p, true).x, 9);
                Assert.Equal(0, p.y, 9);
                p = new BasicPoint(120, 7);
                Assert.Equal(120, line.Project(ref p, false).x, 9);

                Line back = new LineSerialized(line);
                Assert.Equal(100, back.EndPoint.x, 9);
                Assert.Equal("Parts", back[ZENTAREN.DXFFile.DXFLayerID]);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void ChildFramesFollowTheirParentUntilOrphanedAndFrameChangesUndo()
        {
            var tree = new CoordinateSystemTree();
            var parent = new HistoryCoordinateSystem();
            var child = new HistoryCoordinateSystem();
            Assert.True(tree.AddChild(parent, child));
            Assert.False(tree.AddChild(parent, child));
            Assert.True(tree.HasRelationship(parent, child));

            parent.Translate(new BasicVector(5, 0, 0));
            Assert.Equal(5, child.Frame[0, 3], 9);
            parent.ResetFrame();
            Assert.Equal(0, child.Frame[0, 3], 9);

            Assert.True(tree.MakeOrphan(child));
            Assert.False(tree.HasRelationship(parent, child));
            parent.Translate(new BasicVector(5, 0, 0));
            Assert.Equal(0, child.Frame[0, 3], 9);

            // A frame change made in a transaction is recorded there and can be reverted.
            var changes = new CalvoTia.CompositeStateChange();
            Assert.False(child.InTransaction());
            child.StartTransaction(changes);
            BasicMatrix before = child.Frame, after = BasicMatrix.MakeTranslation(new BasicVector(0, 7, 0));
            var change = new CalvoTia.PropertyStateChange(child, nameof(child.Frame), before, after);
            Assert.True(child.Update(change));
            Assert.False(changes.NoChange);
            Assert.Equal(7, child.Frame[1, 3], 9);
            Assert.True(child.Revert(change));
            Assert.Same(before, child.Frame);
            child.EndTransaction();
            Assert.False(child.InTransaction());
        }

        [Fact]
        public void AFrameMovedWithoutItsGroupLeavesTheChildrenAndResetsToIdentity()
        {
            var tree = new CoordinateSystemTree();
            var parent = new HistoryCoordinateSystem();
            var child = new HistoryCoordinateSystem();
            Assert.True(tree.AddChild(parent, child));

            parent.Transform(BasicMatrix.MakeTranslation(new BasicVector(5, 0, 0)), true);
            parent.Translate(0, 3, 0, true);
            Assert.Equal(5, parent.Frame[0, 3], 9);
            Assert.Equal(3, parent.Frame[1, 3], 9);
            Assert.Equal(0, child.Frame[0, 3], 9);
            Assert.Equal(0, child.Frame[1, 3], 9);

            parent.ResetFrame();
            Assert.Equal(0, parent.Frame[0, 3], 9);
        }

        [Fact]
        public void AGroupOfTextsIsBoundedAndHitThroughItsMembers()
        {
            using (var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20))
            {
                var group = new FenreLor.InteractiveGeometryModelGroup();
                var near = new Text("Sink", new BasicPoint(0, 0), new GarviZo.Unit.Degree(0), font);
                var far = new Text("Hob", new BasicPoint(500, 300), new GarviZo.Unit.Degree(0), font);
                Assert.True(group.Add(near));
                Assert.True(group.Add(far));
                Assert.False(group.Add(near));
                Assert.Equal(2, group.Count);

                var bounds = new BoundingBox();
                group.AddToBounds(bounds);
                Assert.Equal(0, bounds.MinX, 6);
                Assert.Equal(far.Bounds.MaxY, bounds.MaxY, 6);

                BoundingBox hob = far.Bounds;
                Assert.True(group.Contains(new BasicPickVector(new BasicPoint(hob.Centroid.x, hob.Centroid.y, 100), new BasicPoint(hob.Centroid.x, hob.Centroid.y, 90))));
                Assert.False(group.Contains(new BasicPickVector(new BasicPoint(250, 150, 100), new BasicPoint(250, 150, 90))));
                group.Clear();
                Assert.Equal(0, group.Count);
            }
        }

        [Fact]
        public void NearestAndFurthestKeepToTheirThreshold()
        {
            var points = new List<BasicPoint> { new BasicPoint(5, 0), new BasicPoint(2, 0), new BasicPoint(9, 0) };
            System.Func<BasicPoint, double> x = p => p.x;
            Assert.Equal(2, FenreLor.QueryHelpers.Closest(points, x).x);
            Assert.Equal(1, FenreLor.QueryHelpers.ClosestIndex(points, x));
            Assert.Equal(-1, FenreLor.QueryHelpers.ClosestIndex(points, x, 2));
            double threshold = 6;
            Assert.Equal(9, FenreLor.QueryHelpers.Furthest(points, x, null, ref threshold).x);
            Assert.Equal(9, threshold);
            var none = new BasicPoint(0, 0);
            Assert.Same(none, FenreLor.QueryHelpers.Maximize(points, x, none, ref threshold));
        }

        [Fact]
        public void GraphEdgesGoWithTheNodesTheyJoin()
        {
            var graph = new FenreLor.Graph<string>();
            graph.AddNode("A");
            graph.AddNode("B");
            graph.AddNode("C");
            graph.AddUndirectedEdge("A", "B", 3);
            graph.AddDirectedEdge("C", "B");
            var b = (FenreLor.GraphNode<string>)graph.Nodes.FindByValue("B");
            Assert.Equal("A", Assert.Single(b.Neighbors).Value);
            Assert.Equal(3, Assert.Single(b.Costs));

            Assert.True(graph.Remove("B"));
            Assert.False(graph.Contains("B"));
            Assert.Equal(2, graph.Count);
            Assert.Empty(((FenreLor.GraphNode<string>)graph.Nodes.FindByValue("C")).Neighbors);
            Assert.False(graph.RemoveUndirectedEdge("A", "B"));
            Assert.Throws<KeyNotFoundException>(() => graph.AddDirectedEdge("A", "B"));
        }

        [Fact]
        public void APathAndPointListsComeBackFromTheirSavedForms()
        {
            var path = new CompositeGeometry(new List<IBasicGeometry>
            {
                new Line(new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0)), "Color", 3),
                new BasicArc(new BasicPoint(10, 5), new BasicPoint(10, 0), new BasicPoint(10, 10), BasicVector.UnitZ),
            });
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(CompositeGeometry));
            var text = new System.IO.StringWriter();
            serializer.Serialize(text, path);
            var back = (CompositeGeometry)serializer.Deserialize(new System.IO.StringReader(text.ToString()));
            Assert.Equal(2, back.Count);
            Assert.Equal(3, System.Convert.ToInt32(Assert.IsType<Line>(back[0])["Color"]));
            Assert.Equal(5, Assert.IsType<BasicArc>(back[1]).Radius, 9);

            var traces = new List<List<BasicPoint>> { new List<BasicPoint> { new BasicPoint(1, 2), new BasicPoint(3, 4) } };
            using (var stream = GeometrySerialization.GetSerializedPointListStream(traces))
                Assert.Equal(4, GeometrySerialization.GetDeserializedPointList(stream)[0][1].y, 9);
        }

        [Fact]
        public void DepthGridPointsOrderAndMeasureLikeGridPoints()
        {
            var depth = new FenreLor.GridPointDepth(new BasicPoint(10, 20)) { correctedLocation = new BasicPoint(13, 24) };
            depth.CalculateDelta();
            Assert.Equal(5, depth.delta.DistanceFrom(BasicPoint.Origin), 9);
            Assert.True(depth.CompareTo(new FenreLor.GridPoint(new BasicPoint(0, 30))) < 0);
            Assert.True(depth.CompareTo(new FenreLor.GridPoint(new BasicPoint(0, 20))) > 0);
        }

        [Fact]
        public void SolidsMoveWithAMatrixAndKeepTheirRadius()
        {
            BasicMatrix move = BasicMatrix.MakeTranslation(new BasicVector(0, 0, 10));
            Sphere ball = move * new Sphere(new BasicPoint(1, 2, 3), 4);
            Assert.Equal(13, ball.location.z, 9);
            Assert.Equal(4, ball.radius);
            Cylinder drill = move * new Cylinder(new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(0, 0, 1)), 2);
            Assert.Equal(11, drill.axis.End.z, 9);
            Assert.Equal(2, drill.radius);
        }

        [Fact]
        public void AGeometryInAFrameIsCarriedIntoTheWorldAndKeepsItsFrameWhenBroken()
        {
            var frame = new CoordinateSystem(BasicMatrix.MakeTranslation(new BasicVector(10, 0, 0)), "Slab");
            var line = new CoordinateSystemGeometry<BasicLine>(new BasicLine(new BasicPoint(0, 0), new BasicPoint(4, 0)), frame);
            var world = line.InFrame(CoordinateSystem.World.Name);
            Assert.Equal(10, world.StartPoint.x, 9);
            Assert.Same(line, line.InFrame("Slab"));
            Assert.Null(line.InFrame("Table"));

            var pieces = line.Break(new List<GarviZo.Unit.TParameter> { new GarviZo.Unit.TParameter(0.5) });
            Assert.All(pieces, piece => Assert.Same(frame, ((CoordinateSystemGeometry<BasicLine>)piece).CoordinateSystem));
            Assert.Equal(2, pieces[1].StartPoint.x, 9);
        }
    }
}
