using System;
using System.Collections.Generic;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class RationalBezierTests
    {
        [Fact]
        public void AWeightedQuadraticIsAQuarterCircleThatSplitsAndBreaksOnIt()
        {
            // Quarter of the unit circle from (1, 0) to (0, 1): middle weight cos 45°.
            RationalBezierCurve arc = new RationalBezierCurve(
                new List<BasicPoint> { new BasicPoint(1, 0), new BasicPoint(1, 1), new BasicPoint(0, 1) },
                new List<double> { 1, Math.Sqrt(0.5), 1 });

            foreach (double t in new[] { 0.1, 0.5, 0.9 })
                Assert.Equal(1, arc.ParametricPoint(new TParameter(t)).Vector.Length, 9);
            Assert.Equal(Math.PI / 2, arc.Length, 2);

            arc.Split(0.5, out RationalBezierCurve first, out RationalBezierCurve second);
            Assert.True(first.EndPoint.SameAs(arc.ParametricPoint(new TParameter(0.5)), 1e-9));
            Assert.True(second.StartPoint.SameAs(first.EndPoint, 1e-9));
            Assert.Equal(1, second.ParametricPoint(new TParameter(0.3)).Vector.Length, 9);

            List<IBasicGeometry> pieces = arc.Break(new List<TParameter> { new TParameter(0.75), new TParameter(0.25) });
            Assert.Equal(3, pieces.Count);
            Assert.True(pieces[1].StartPoint.SameAs(arc.ParametricPoint(new TParameter(0.25)), 1e-9));
            Assert.True(pieces[1].EndPoint.SameAs(arc.ParametricPoint(new TParameter(0.75)), 1e-9));

            Assert.True(arc.BuildReversed().StartPoint.SameAs(new BasicPoint(0, 1), 0));
        }
    }
}
