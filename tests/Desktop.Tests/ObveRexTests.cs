using System.Collections.Generic;
using GarviZo;
using ObveRex;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class ObveRexTests
    {
        [Fact]
        public void CompositeLengthScalesEveryComponent()
        {
            var path = new CompositeGeometry(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0)),
                new BasicLine(new BasicPoint(10, 0), new BasicPoint(10, 20)),
            });
            Assert.Equal(30, path.Length, 9);

            path.Length = 60;
            Assert.Equal(60, path.Length, 9);
        }

        [Fact]
        public void SeamPathsLocateByNormalisedParameterAndMeetPoints()
        {
            var a = new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0));
            var b = new BasicLine(new BasicPoint(10, 30), new BasicPoint(10, 0));
            var contour = new FenreLor.Contour(new List<IBasicGeometry> { a, b });
            Assert.Same(contour, b.ParentContour);
            Assert.Equal(1, b.ContourIndex);

            // b runs backwards, so joining turns it round; 0.25 of the 40 long path is at x = 10.
            var path = BasicGeometryOperation.UnionAlong(new CompositeGeometry(new List<IBasicGeometry> { a, b }));
            Assert.Equal(30, path.ParametricPoint(new GarviZo.Unit.TParameter(1)).y, 9);
            Assert.Equal(10, path.ParametricPoint(new GarviZo.Unit.TParameter(0.25)).x, 9);
            Assert.Equal(3, path.GetPLocationT(0.001).Length);

            Assert.False(new BasicPoint(4, 0.01).IntersectsWithPoint(a, out var t));
            Assert.Null(t);
            Assert.True(a.IntersectsWithPoint(new BasicPoint(4, 0.01), out var meeting, out t, 0.1));
            Assert.Equal(0.4, t, 9);
            Assert.Single(meeting.GetPLocationT(0.001));
        }

        [Fact]
        public void NotesCompareByContent()
        {
            var note = new Note { Text = "Sink", Rotation = new GarviZo.Unit.Degree(30), TextAnchor = new BasicPoint(1, 2) };
            var copy = new Note(note);
            Assert.True(note.IsEqual(copy));

            copy.Rotation = new GarviZo.Unit.Degree(45);
            Assert.False(note.IsEqual(copy));
        }
    }
}
