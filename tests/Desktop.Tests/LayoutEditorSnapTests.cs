using System.Collections.Generic;
using GarteLio;
using GarviZo;
using PririRen;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The joint panel's snap support joining two selected parts.
    /// </summary>
    public class LayoutEditorSnapTests
    {
        static NestContour Part(double x0, double y0, double x1, double y1)
        {
            return new NestContour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(x0, y0), new BasicPoint(x1, y0)),
                new BasicLine(new BasicPoint(x1, y0), new BasicPoint(x1, y1)),
                new BasicLine(new BasicPoint(x1, y1), new BasicPoint(x0, y1)),
                new BasicLine(new BasicPoint(x0, y1), new BasicPoint(x0, y0)),
            });
        }

        [Fact]
        public void TheNextJoinTypeSnapsTheSelectedPartOntoTheOtherAndAsksForTheMove()
        {
            var snap = new SnapSupport(new FenreLor.PickList(), new ContourTree());
            snap.SnapUp();
            Assert.Null(snap.CurrentJoint);

            NestContour first = Part(0, 0, 100, 50), second = Part(200, 0, 300, 50);
            snap.SetSelectedContours(new List<NestContour> { first, second });
            var moves = new List<BasicMatrix>();
            snap.RequestDeltaTransform += (sender, delta) => moves.Add(delta);
            snap.SnappedIndex = 1;

            Assert.Same(second, snap.CurrentJoint.WorkingContour);
            Assert.Same(first, snap.CurrentJoint.BaseContour);
            Assert.True(snap.SnapValid);
            Assert.Single(moves);

            snap.SnapNextJoinType();
            Assert.Equal(JointType.Buildup, snap.CurrentJoint.Style);
            Assert.Equal(2, moves.Count);
        }
    }
}
