using System.Collections.Generic;
using System.Drawing;
using CalvoTia;
using FenreLor;
using GarviZo;
using GarviZo.Unit;
using ObveRex;
using PririRen;
using Xunit;
using Region = ObveRex.Region;

namespace Desktop.Tests
{
    /// <summary>
    /// The rules the layout model rests on: region area and containment, arc geometry, text
    /// extents and gnomon transforms.
    /// </summary>
    public class GeometryModelTests
    {
        private static BasicPickVector At(double x, double y, double z = 0) { return new BasicPickVector(new BasicPoint(x, y, z), new BasicPoint(x, y, z - 1)); }

        private static void Near(BasicPoint expected, BasicPoint actual) { Assert.True(expected.SameAs(actual, 1e-6), $"{expected} != {actual}"); }

        [Fact]
        public void RegionAreaAndContainment()
        {
            // An L: a 100 x 100 square without its top right 50 x 50 quarter.
            var l = new Region(new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(100, 0), new BasicPoint(100, 50), new BasicPoint(50, 50), new BasicPoint(50, 100), new BasicPoint(0, 100) });
            Assert.Equal(7500, l.Area.Area, 9);
            Assert.True(l.Contains(new BasicPoint(25, 75)));
            Assert.False(l.Contains(new BasicPoint(75, 75)));
            Assert.False(l.Contains(new BasicPoint(150, 25)));
            Assert.Equal(6, l.Elements.Count);

            var inside = new Region(new BasicPoint(10, 10), new BasicPoint(40, 40));
            var acrossNotch = new Region(new BasicPoint(40, 40), new BasicPoint(60, 60));
            var apart = new Region(new BasicPoint(130, 0), new BasicPoint(140, 10));
            Assert.True(l.Contains(inside));
            Assert.False(l.Contains(acrossNotch));
            Assert.True(l.Intersects(acrossNotch));
            Assert.False(l.Intersects(apart));
            Assert.Equal(30, l.Distance2D(apart), 9);
            Assert.Equal(0, l.Distance2D(inside), 9);

            // The origin turns to the vertex of least X and Y.
            var turned = new Region(new List<BasicPoint> { new BasicPoint(10, 10), new BasicPoint(0, 10), new BasicPoint(0, 0), new BasicPoint(10, 0) });
            turned.SetOriginAtMinXYPoint();
            Near(new BasicPoint(0, 0), turned.Polygon.ToPoints()[0]);
            Assert.Equal(100, turned.Area.Area, 9);

            // A drag of a vertex is one undoable change; a pick outside takes nothing.
            var change = new CompositeStateChange();
            inside.StartTransaction(change);
            inside.Begin(At(40, 40), InteractionFlags.NormalDrag);
            inside.Interact(At(40, 40), At(50, 40), InteractionFlags.NormalDrag, 1);
            inside.End(At(50, 40), InteractionFlags.NormalDrag);
            inside.EndTransaction();
            Assert.Equal(900 + 150, inside.Area.Area, 9);
            change.Revert();
            Assert.Equal(900, inside.Area.Area, 9);
            Assert.False(inside.HitTest(At(200, 200)).pickVector.isValid);
        }

        [Fact]
        public void PickReadsBackWhatItWrites()
        {
            System.Func<Pick, Pick> roundTrip = pick =>
            {
                var stream = new System.IO.MemoryStream();
                pick.BinarySerializeOut(new System.IO.BinaryWriter(stream));
                stream.Position = 0;
                return (Pick)default(Pick).CreateFrom(new System.IO.BinaryReader(stream));
            };
            Pick onLine = roundTrip(new Pick(new BasicLine(new BasicPoint(1, 2), new BasicPoint(3, 4)), new TParameter(0.25), null, At(2, 3), 1));
            Near(new BasicPoint(1, 2), onLine.entity.StartPoint);
            Near(new BasicPoint(3, 4), onLine.entity.EndPoint);
            Assert.Equal(0.25, onLine.entityT.Datum, 9);
            Assert.Equal(1, onLine.view);
            Assert.False(roundTrip(new Pick(new BasicLine(new BasicPoint(1, 2), new BasicPoint(3, 4)), new TParameter(0.25), null, At(2, 3), 1) { worldCoordinate = false }).worldCoordinate);
            Assert.False(roundTrip(new Pick(At(5, 5))).Valid);
        }

        [Fact]
        public void ArcGeometry()
        {
            // A quarter circle of radius 10 about (5, 5), from (15, 5) round to (5, 15).
            var arc = new Arc(new BasicArc(new BasicPoint(5, 5), new BasicPoint(15, 5), new BasicPoint(5, 15), BasicVector.UnitZ), new Dictionary<string, object> { { "Color", 3 } });
            Assert.Equal(10, arc.Radius, 9);
            Assert.Equal(90, arc.Sweep().DoubleValue, 9);
            Assert.Equal(10 * System.Math.PI / 2, arc.Length, 9);
            Assert.Equal(0, arc.StartAngle().DoubleValue, 9);
            Assert.Equal(90, arc.EndAngle().DoubleValue, 9);
            Near(new BasicPoint(5 + 10 / System.Math.Sqrt(2), 5 + 10 / System.Math.Sqrt(2)), arc.GetPoint(new Degree(45), true));
            Assert.True(arc.PointInSweep(new BasicPoint(10, 12)));
            Assert.False(arc.PointInSweep(new BasicPoint(0, 0)));

            // Built arcs keep the attributes; a clone's attributes are its own.
            var moved = (Arc)arc.BuildTransformed(BasicMatrix.MakeTranslation(10, 0, 0));
            Near(new BasicPoint(15, 5), moved.Center);
            Assert.Equal(3, moved["Color"]);
            var reversed = (Arc)arc.BuildReversed();
            Near(arc.End, reversed.Start);
            Assert.Equal(3, reversed["Color"]);
            var clone = (Arc)arc.Clone();
            clone["Color"] = 5;
            Assert.Equal(3, arc["Color"]);
            Assert.Null(arc.BuildWithCenter(1.0));
        }

        [Fact]
        public void TextExtents()
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 20))
            {
                var text = new Text("Slab 12", new BasicPoint(100, 50), new Degree(0), font);
                BoundingBox left = text.Bounds;
                Assert.Equal(100, left.MinX, 6);
                Assert.Equal(50, left.MinY, 6);
                Assert.True(left.Width > left.Height && left.Height > 0);
                Assert.True(text.Contains(new BasicPoint(100 + left.Width / 2, 50 + left.Height / 2)));
                Assert.False(text.Contains(new BasicPoint(99, 49)));

                // A longer text is wider; centred, it stands about its anchor; turned a quarter,
                // its width runs up.
                Assert.True(new Text("Slab 12345", new BasicPoint(100, 50), new Degree(0), font).Bounds.Width > left.Width);
                text.Alignment = Text.Alignments.Center;
                Assert.Equal(100, (text.Bounds.MinX + text.Bounds.MaxX) / 2, 6);
                text.Alignment = Text.Alignments.Left;
                text.Rotation = new Degree(90);
                Assert.Equal(left.Width, text.Bounds.Height, 6);
                Assert.Equal(left.Height, text.Bounds.Width, 6);
                Assert.Equal(100, text.Bounds.MaxX, 6);
            }
        }

        [Fact]
        public void GnomonTransforms()
        {
            // A gnomon of size 10 at (100, 0, 0), its X along the world's Y.
            var gnomon = new Gnomon(BasicMatrix.Identity, 10);
            gnomon.UpdateCoordinateSystem(new BasicPlane(new BasicPoint(100, 0, 0), BasicVector.UnitZ), BasicVector.UnitY);
            Near(new BasicPoint(100, 0, 0), gnomon.Location.Frame.position);

            // Dragging its X axis 4 moves it 4 along the world's Y.
            gnomon.Begin(At(100, 5, 0), InteractionFlags.NormalDrag);
            Assert.True(gnomon.Interact(At(100, 5, 0), At(100, 9, 0), InteractionFlags.NormalDrag));
            Near(new BasicPoint(100, 4, 0), gnomon.Location.Frame.position);
            Near(new BasicPoint(0, 4, 0), gnomon.DeltaInteraction.position);
            gnomon.End(At(100, 9, 0), InteractionFlags.NormalDrag);
            Near(new BasicPoint(0, 4, 0), gnomon.WorkingTransform.position);

            // With the control style it turns a quarter about that axis: its Z comes to lie along
            // the world's X.
            gnomon.Begin(At(100, 9, 0), InteractionFlags.NormalDrag);
            gnomon.Interact(At(100, 4, 5), At(105, 4, 0), InteractionFlags.ControlStyle);
            gnomon.End(At(105, 4, 0), InteractionFlags.NormalDrag);
            Near(new BasicPoint(100, 4, 0), gnomon.Location.Frame.position);
            BasicVector z = gnomon.Location.Frame.Transform(BasicVector.UnitZ);
            Near(new BasicPoint(1, 0, 0), new BasicPoint(z.x, z.y, z.z));

            // A fixed frame does not move; a pick away from the axes takes nothing.
            gnomon.FixedFrame = true;
            gnomon.Begin(At(100, 9, 0), InteractionFlags.NormalDrag);
            gnomon.Interact(At(100, 9, 0), At(100, 19, 0), InteractionFlags.NormalDrag);
            Near(new BasicPoint(100, 4, 0), gnomon.Location.Frame.position);
            Assert.False(gnomon.HitTest(At(150, 50, 0)).pickVector.isValid);
        }
    }
}
