using System.Collections.Generic;
using GarteLio;
using GarviZo;
using PririRen;
using TelneVex;
using Xunit;
using static Desktop.Tests.TestShapes;

namespace Desktop.Tests
{
    /// <summary>
    /// The joint panel's snap: a part snapped edge to edge onto another, then on its next edge.
    /// </summary>
    public class TelneVexSnapTests
    {
        [Fact]
        public void ASnappedPartLiesOnTheBaseEdgeAndSlidesAlongIt()
        {
            NestContour basepart = Part(0, 0, 100, 50), working = Part(300, 300, 340, 380);
            var snap = new SnapSupport(new FenreLor.PickList(), new ContourTree());
            snap.SetSelectedContours(new List<NestContour> { working, basepart });
            BasicMatrix moved = null;
            snap.RequestDeltaTransform += (sender, delta) => moved = delta;

            snap.SnapDown();
            Assert.True(snap.SnapValid);
            Assert.NotNull(moved);
            // the working part's first corner lands on the base part's first corner
            BasicPoint corner = working.WorkingTransform.Transform(new BasicPoint(300, 300));
            Assert.Equal(0, corner.X, 6);
            Assert.Equal(0, corner.Y, 6);

            snap.SnapUp();
            Assert.Equal(1, snap.CurrentJoint.WorkingEntityIndex);
            BasicVector drag = new BasicVector(3.4, 7, 0);
            snap.ApplyNudge(true, ref drag);
            Assert.Equal(new[] { 3.0, 0, 0 }, new[] { drag.x, drag.y, drag.z });
        }
    }
}
