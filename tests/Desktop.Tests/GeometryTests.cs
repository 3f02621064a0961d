using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class GeometryTests
    {
        private static void Near(double expected, double actual) { Assert.Equal(expected, actual, 9); }

        private static void Near(BasicPoint expected, BasicPoint actual) { Assert.True(expected.SameAs(actual, 1e-9), $"{expected} != {actual}"); }

        [Fact]
        public void PointAndVectorArithmetic()
        {
            var a = new BasicPoint(1, 2, 3);
            var b = new BasicPoint(4, 6, 3);
            Near(5, a.DistanceFrom(b));
            Near(new BasicPoint(4, 6, 3), a + new BasicVector(a, b));
            Near(new BasicPoint(1, 2, 3), b - (b - a));
            Near(new BasicPoint(2.5, 4, 3), (a + b) / 2);
            Assert.True(a == new BasicPoint(1, 2, 3) && a != b && a != null);
            Assert.True(a.SameAs(new BasicPoint(1, 2, 3.0005), 1e-3) && !a.SameAs(new BasicPoint(1, 2, 3.01), 1e-3));
            Assert.False(BasicPoint.INVALID.IsValid);

            var x = BasicVector.UnitX;
            var y = BasicVector.UnitY;
            var z = x * y;
            Assert.Equal(new[] { 0.0, 0.0, 1.0 }, new[] { z.X, z.Y, z.Z });
            Near(0, x.Dot(y));
            Near(1, new BasicVector(3, 4, 12).Normalized().Length);
            Near(0, BasicVector.Zero.Normalized().Length);
            var turned = new BasicVector(2, 0, 1).RotateZ(Math.PI / 2);
            Assert.Equal(new[] { 0.0, 2.0, 1.0 }, new[] { Math.Round(turned.X, 9), turned.Y, turned.Z });
        }

        [Fact]
        public void MatrixTransformsAndInverse()
        {
            var rotate = BasicMatrix.CreateAngleAxis(90, 0, 0, 1);
            Near(new BasicPoint(0, 1, 0), new BasicPoint(1, 0, 0) * rotate);

            // Rotation about a center, as the coordinate system builds it: shift, rotate, shift back.
            var to = BasicMatrix.CreateIdentity();
            to[0, 3] = -1; to[1, 3] = -1;
            var back = BasicMatrix.CreateIdentity();
            back[0, 3] = 1; back[1, 3] = 1;
            var aboutCenter = back.Multiply(rotate).Multiply(to);
            Near(new BasicPoint(1, 2, 0), new BasicPoint(2, 1, 0) * aboutCenter);

            // A vector turns but does not move.
            var v = aboutCenter.Transform(new BasicVector(1, 0, 0));
            Near(new BasicPoint(0, 1, 0), new BasicPoint(v));

            var m = BasicMatrix.MakeScale(2, 3, 4) * aboutCenter;
            var p = new BasicPoint(5, -7, 2);
            Near(p, m.Inverse().Transform(m.Transform(p)));
            Assert.Throws<ArithmeticException>(() => BasicMatrix.MakeScale(0).Inverse());

            Near(new BasicPoint(11, 22, 0), new BasicMatrix(1, 0, 1, 0, 10, 20).Transform(new BasicPoint(1, 2)));

            // The frame X, Y, Z carried onto Y, -X, Z is a quarter turn about Z.
            var space = BasicMatrix.TransformSpace(BasicVector.UnitX, BasicVector.UnitY, BasicVector.UnitZ, BasicVector.UnitY, -BasicVector.UnitX, BasicVector.UnitZ);
            Near(new BasicPoint(-2, 1, 3), space.Transform(new BasicPoint(1, 2, 3)));
        }

        [Fact]
        public void LineProjectionAndIntersection()
        {
            var line = new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0));
            Near(new BasicPoint(4, 0), line.ClosestPoint(new BasicPoint(4, 5), true));
            Near(new BasicPoint(10, 0), line.ClosestPoint(new BasicPoint(14, 5), true));
            Near(1.4, line.ParameterOf(new BasicPoint(14, 5), false));
            Near(5, line.DistanceTo(new BasicPoint(13, 4)));

            Assert.True(line.Intersect(new BasicLine(new BasicPoint(3, -2), new BasicPoint(3, 2)), out var cross));
            Near(new BasicPoint(3, 0), cross);
            Assert.False(line.Intersect(new BasicLine(new BasicPoint(0, 1), new BasicPoint(10, 1)), out _));
            Assert.False(line.Intersect(new BasicLine(new BasicPoint(12, -2), new BasicPoint(12, 2)), out _));
            Assert.True(line.Intersect(new BasicLine(new BasicPoint(12, -2), new BasicPoint(12, 2)), out cross, false));
            Near(new BasicPoint(12, 0), cross);

            // A pick ray straight down passes 3 from the segment, 5 when it misses past the end.
            Near(3, new BasicInfiniteLine(new BasicPoint(5, 3, 10), BasicVector.UnitZ).DistanceTo(line));
            Near(5, new BasicInfiniteLine(new BasicPoint(14, 3, 10), BasicVector.UnitZ).DistanceTo(line));
            Near(2, new BasicInfiniteLine(new BasicPoint(0, 2, 0), BasicVector.UnitX).DistanceTo(line));
        }

        [Fact]
        public void PlaneIntersectionAndProjection()
        {
            var plane = new BasicPlane(new BasicPoint(0, 0, 5), new BasicVector(0, 0, 2));
            Near(-5, plane.DistanceTo(BasicPoint.ORIGIN));
            Near(new BasicPoint(1, 2, 5), plane.Project(new BasicPoint(1, 2, -3)));

            Assert.True(plane.Intersect(new BasicInfiniteLine(new BasicPoint(1, 1, 0), new BasicPoint(2, 2, 1)), out var hit));
            Near(new BasicPoint(6, 6, 5), hit);
            Assert.False(plane.Intersect(new BasicInfiniteLine(BasicPoint.ORIGIN, BasicVector.UnitX), out _));
            Assert.False(plane.Intersect(new BasicLine(BasicPoint.ORIGIN, new BasicPoint(0, 0, 4)), out _));
            Assert.True(plane.Intersect(new BasicLine(BasicPoint.ORIGIN, new BasicPoint(0, 0, 10)), out hit));
            Near(new BasicPoint(0, 0, 5), hit);

            var tilted = new BasicImplicitPlane(new BasicPoint(0, 0, 0), new BasicPoint(1, 0, 1), new BasicPoint(0, 1, 0));
            Near(new BasicPoint(3, 1, 3), tilted.Project(new BasicPoint(3, 1, -2), BasicVector.UnitZ));
            Assert.Null(tilted.Project(new BasicPoint(3, 1, -2), BasicVector.UnitY));
        }

        [Fact]
        public void ArcSweepPointsAndBounds()
        {
            var ccw = new BasicArc(BasicPoint.ORIGIN, new BasicPoint(1, 0), new BasicPoint(0, 1), ArcDirection.CounterClockwise);
            Near(Math.PI / 2, ccw.SweepRadians);
            Near(Math.PI / 2, ccw.Length);
            Near(new BasicPoint(Math.Sqrt(0.5), Math.Sqrt(0.5)), ccw.PointAt(0.5));
            Assert.False(ccw.InSweep(new BasicPoint(-1, -1)));

            // The same ends clockwise go three quarters round, through the bottom and the left.
            var cw = new BasicArc(BasicPoint.ORIGIN, new BasicPoint(1, 0), new BasicPoint(0, 1), ArcDirection.Clockwise);
            Assert.Equal(ArcDirection.Clockwise, cw.Direction);
            Near(3 * Math.PI / 2, cw.SweepRadians);
            Near(new BasicPoint(0, -1), cw.PointAt(1.0 / 3));
            var b = cw.Bounds;
            Assert.Equal(new[] { -1.0, -1.0, 1.0, 1.0 }, new[] { b.MinX, b.MinY, b.MaxX, b.MaxY });
            b = ccw.Bounds;
            Assert.Equal(new[] { 0.0, 0.0, 1.0, 1.0 }, new[] { b.MinX, b.MinY, b.MaxX, b.MaxY });

            var pts = ccw.TessellateWithin(0.01);
            Assert.All(pts, p => Near(1, p.DistanceFrom(BasicPoint.ORIGIN)));
            Assert.True(pts.Count > 2);
            Near(new BasicPoint(0, 1), pts[pts.Count - 1]);
        }

        [Fact]
        public void ContourEdgesSurviveXml()
        {
            T RoundTrip<T>(T value)
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                var text = new System.IO.StringWriter();
                serializer.Serialize(text, value);
                return (T)serializer.Deserialize(new System.IO.StringReader(text.ToString()));
            }

            var line = RoundTrip(new BasicLine(new BasicPoint(1, 2, 3), new BasicPoint(4, 5, 6)));
            Near(new BasicPoint(1, 2, 3), line.Start);
            Near(new BasicPoint(4, 5, 6), line.End);
            var arc = RoundTrip(new BasicArc(new BasicPoint(1, 1), new BasicPoint(2, 1), new BasicPoint(1, 2), ArcDirection.Clockwise));
            Assert.Equal(ArcDirection.Clockwise, arc.Direction);
            Near(3 * Math.PI / 2, arc.SweepRadians);
            var polyline = RoundTrip(new BasicPolyline(new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(3, 4) }));
            Near(5, polyline.Length);
        }

        [Fact]
        public void ContourOutlineMovesIsStoredAndFindsItsEdge()
        {
            var square = new FenreLor.Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0)), new BasicLine(new BasicPoint(10, 0), new BasicPoint(10, 10)),
                new BasicLine(new BasicPoint(10, 10), new BasicPoint(0, 10)), new BasicLine(new BasicPoint(0, 10), new BasicPoint(0, 0))
            });
            var box = square.GetBoundingBox();
            Near(new BasicPoint(0, 0), box.min);
            Near(new BasicPoint(10, 10), box.max);
            var moved = square.ToContour();
            moved.points.ForEach(p => p.X += 100);
            Near(0, square.GetBoundingBox().min.x);
            Assert.False(moved.GetBoundingBox().Touches(box, 89));
            Assert.True(moved.GetBoundingBox().Touches(box, 90));
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(FenreLor.Contour));
            var text = new System.IO.StringWriter();
            serializer.Serialize(text, moved);
            Near(new BasicPoint(110, 10), ((FenreLor.Contour)serializer.Deserialize(new System.IO.StringReader(text.ToString()))).GetBoundingBox().max);
            var path = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(0, 0), new FenreLor.ContourPoint(10, 0), new FenreLor.ContourPoint(10, 10), new FenreLor.ContourPoint(0, 10), new FenreLor.ContourPoint(0, 0) };
            Assert.Equal(1, FenreLor.BasicGeometry.PointInPath(new BasicVector(12, 5, 0), path));
            Assert.Equal(3, FenreLor.BasicGeometry.PointInPath(new BasicVector(-1, 4, 0), path));
            var place = BasicMatrix.MakeTranslation(5, 7, 0) * BasicMatrix.CreateAngleAxis(90, 0, 0, 1);
            Near(90, place.angle);
            Near(new BasicPoint(5, 7), place.position);
        }

        [Fact]
        public void BoundingBoxGrows()
        {
            var box = new BoundingBox();
            Assert.True(box.IsEmpty);
            Assert.Equal(0, box.Height);
            box.ExpandToInclude(new BoundingBox(new List<BasicPoint>()));
            Assert.True(box.IsEmpty);
            box.ExpandToInclude(new BasicPoint(2, 3, 0));
            box.ExpandToInclude(new BoundingBox(new[] { new BasicPoint(5, -1, 1), new BasicPoint(4, 0, 0) }));
            box.GetMinMax(out var min, out var max);
            Near(new BasicPoint(2, -1, 0), min);
            Near(new BasicPoint(5, 3, 1), max);
            Near(new BasicPoint(3.5, 1, 0.5), box.Centroid);
            Near(4, box.Height);
            Assert.Equal(new[] { 0.0, 1.0, 4.0, 3.0 }, new[] { new BoundingBox(4, 3, 0, 1) }.SelectMany(b => new[] { b.MinX, b.MinY, b.MaxX, b.MaxY }));
        }

        [Fact]
        public void UsableAreasContainAndBound()
        {
            var square = new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(10, 0), new BasicPoint(10, 10), new BasicPoint(0, 10) };
            var triangle = new List<BasicPoint> { new BasicPoint(20, 0), new BasicPoint(20, 4), new BasicPoint(23, 0) };
            var areas = new BasicL2D(new List<List<BasicPoint>> { square, triangle });
            Assert.True(areas.PointIsInside(0, new BasicPoint(5, 5)) && areas.PointIsInside(0, new BasicPoint(20.5, 1)));
            Assert.False(areas.PointIsInside(0, new BasicPoint(15, 5)));
            Assert.True(areas.PointIsInside(1, new BasicPoint(10.5, 5)) && !areas.PointIsInside(1, new BasicPoint(11.5, 5)));
            var copy = new BasicL2D(areas);
            copy.UsableAreas[0][0].X = 5;
            Assert.Equal(0, square[0].X);
            var rectangle = new BasicL2D(new BasicPoint(50, 50), new BasicVector(10, 20)).BoundingBox;
            Assert.Equal(new[] { 50.0, 50.0, 60.0, 70.0 }, new[] { rectangle.MinX, rectangle.MinY, rectangle.MaxX, rectangle.MaxY });
            Assert.Equal(new[] { 0.0, 0.0, 23.0, 10.0 }, new[] { areas.BoundingBox.MinX, areas.BoundingBox.MinY, areas.BoundingBox.MaxX, areas.BoundingBox.MaxY });
        }

        [Fact]
        public void SpiralGridStartsAtItsStartingPoint()
        {
            var points = ValbeRen.SpiralGridFill.GridFiller(3, 10, 20).ToList();
            Assert.Equal(new System.Drawing.Point(10, 20), points[0]);
            Assert.Equal(new System.Drawing.Point(10, 19), points[1]);
            Assert.Equal(9, points.Count);
        }
    }
}
