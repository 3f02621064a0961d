using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The IBasicGeometry side of the geometry types: parameters, breaking, lengths and offsets.
    /// </summary>
    public class GeometryInterfaceTests
    {
        private static void Near(double expected, double actual) { Assert.Equal(expected, actual, 9); }

        private static void Near(BasicPoint expected, BasicPoint actual) { Assert.True(expected.SameAs(actual, 1e-9), $"{expected} != {actual}"); }

        private static List<TParameter> Ts(params double[] t) { return t.Select(x => new TParameter(x)).ToList(); }

        [Fact]
        public void LineParametersBreaksAndLengths()
        {
            IBasicGeometry line = new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0));
            var z = BasicVector.UnitZ;
            Near(new BasicPoint(0, -2), line.GetOffset(2, ref z).StartPoint);

            BasicPoint p = new BasicPoint(3, 4);
            Near(0.3, line.GetParameter(ref p, true));
            Near(new BasicPoint(3, 0), p);

            var pieces = line.Break(Ts(0.7, 0.2));
            Assert.Equal(new[] { 2.0, 5.0, 3.0 }, pieces.Select(g => Math.Round(g.Length, 9)));

            Near(new BasicPoint(4, 0), line.BuildWithLength(4).EndPoint);
            Near(new BasicPoint(6, 0), line.BuildWithLength(4, PtToMove.StartPt).StartPoint);
            var both = line.BuildWithLength(20, PtToMove.Both, new TParameter(0.5));
            Near(new BasicPoint(-5, 0), both.StartPoint);
            Near(new BasicPoint(15, 0), both.EndPoint);
            Assert.Null(line.BuildWithLength(0));

            Assert.True(line.PointIsOnGeometry(new BasicPoint(5, 0)));
            Assert.False(line.PointIsOnGeometry(new BasicPoint(0, 0)) || line.PointIsOnGeometry(new BasicPoint(5, 1)));
            Assert.All(line.BreakAt(new BasicPoint(4, 0)), g => Assert.False(g.PointIsOnGeometry(new BasicPoint(4, 0))));
            Near(3, line.Distance(new BasicPickVector(new BasicPoint(5, 3, 10), new BasicPoint(5, 3, 0))));
            Assert.Equal(new[] { 0.0, 2.5, 5.0, 7.5, 10.0 }, line.TessellatePoints(5).Select(q => q.X));
            Assert.False(line.TesselationIsCircular());
        }

        [Fact]
        public void ArcAnglesOffsetsAndBreaks()
        {
            IBasicArc arc = new BasicArc(BasicPoint.ORIGIN, new BasicPoint(1, 0), new BasicPoint(0, 1), ArcDirection.CounterClockwise);
            Near(90, arc.Sweep());
            Near(90, arc.EndAngle());
            Near(new BasicPoint(Math.Sqrt(.5), Math.Sqrt(.5)), arc.GetPoint(new Degree(45), true));
            Near(new BasicPoint(1, 0), arc.GetPoint(new Degree(-30), true));
            Near(new BasicPoint(-1, 0), arc.GetPoint(new Degree(180), false));
            Near(0.5, arc.GetParameter(new BasicPoint(2, 2), true));
            Near(new BasicPoint(0, 1), new BasicPoint(arc.StartVector));

            // Offsetting to the right grows a counterclockwise arc or circle and shrinks a clockwise one, as for a line.
            var z = BasicVector.UnitZ;
            Near(1.5, ((IBasicArc)arc.GetOffset(0.5, ref z)).Radius);
            IBasicGeometry cw = new BasicArc(BasicPoint.ORIGIN, new BasicPoint(1, 0), new BasicPoint(0, -1), ArcDirection.Clockwise);
            Near(0.5, ((IBasicArc)cw.GetOffset(0.5, ref z)).Radius);
            var circle = new BasicCircle(new BasicPoint(2, 2), 5);
            Near(6, ((BasicCircle)circle.GetOffset(1, ref z)).Radius);
            Near(4, ((BasicCircle)circle.BuildReversed().GetOffset(1, ref z)).Radius);

            Near(new BasicPoint(-1, 0), arc.BuildWithLength(Math.PI, PtToMove.EndPt).EndPoint);
            var halves = arc.Break(Ts(0.5));
            Near(Math.PI / 4, halves[1].Length);
            var wider = arc.BuildWithCenter(Math.Sqrt(2));
            Near(Math.Sqrt(2), wider.Radius);
            Near(Math.Sqrt(2), wider.Center.DistanceFrom(new BasicPoint(0, 1)));
        }

        [Fact]
        public void CirclePolylineAndEllipseAsGeometry()
        {
            IBasicGeometry circle = new BasicCircle(new BasicPoint(2, 2), 1);
            Near(new BasicPoint(3, 2), circle.StartPoint);
            Near(new BasicPoint(1, 2), circle.ParametricPoint(new TParameter(0.5)));
            Near(1, circle.Bounds.MinX);
            Assert.True(circle.TesselationIsCircular());

            IBasicGeometry polyline = new BasicPolyline(new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(10, 0), new BasicPoint(10, 10) });
            Near(new BasicPoint(10, 5), polyline.ParametricPoint(new TParameter(0.75)));
            Near(0.75, polyline.GetParameter(new BasicPoint(12, 5), true));
            var z = BasicVector.UnitZ;
            var offset = (BasicPolyline)polyline.GetOffset(1, ref z);
            Near(new BasicPoint(11, -1), offset.Points[1]);
            Assert.Equal(new[] { 5.0, 10.0, 5.0 }, polyline.Break(Ts(0.25, 0.75)).Select(g => Math.Round(g.Length, 9)));
            Near(new BasicPoint(10, 15), polyline.BuildWithLength(25).EndPoint);
            var both = polyline.BuildWithLength(10, PtToMove.Both, new TParameter(0.5));
            Near(new BasicPoint(5, 0), both.StartPoint);
            Near(new BasicPoint(10, 5), both.EndPoint);

            IBasicGeometry ellipse = new BasicEllipse(BasicPoint.ORIGIN, new BasicVector(2, 0, 0), 0.5);
            Near(new BasicPoint(0, 1), ellipse.ParametricPoint(new TParameter(0.25)));
            Assert.Equal(0.25, ellipse.GetParameter(new BasicPoint(0, 3), true), 6);
            Assert.Equal(9.688448, ellipse.Length, 5);
            Near(new BasicPoint(-2, 0), ellipse.Break(Ts(0.5))[0].EndPoint);
        }
    }
}
