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
