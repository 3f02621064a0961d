using System.IO;
using System.Text;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class GCodeEntityTests
    {
        [Fact]
        public void GetLineReadsEachMoveOfAToolpathFromWhereThePreviousOneEnded()
        {
            const string program = "%\n(square corner)\nG0 X10 Y0 Z5\nF1200\nG1 Z-1\nY20 ; modal G1\nG2 X30 Y20 I10 J0\nM30\n";
            var reader = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(program)));
            GCodeEntity entity = null;

            Assert.True(GCodeEntity.GetLine(reader, ref entity));
            var rapid = Assert.IsType<BasicLine>(entity.geometry);
            Assert.Equal(0, rapid.StartPoint.x);
            Assert.Equal(10, rapid.EndPoint.x);
            Assert.Equal(3, entity.lineNumber);

            Assert.True(GCodeEntity.GetLine(reader, ref entity));
            Assert.Equal(-1, entity.Zvalue);
            Assert.Equal(1200, entity.feedrate);
            Assert.Equal(1, entity.motion);

            Assert.True(GCodeEntity.GetLine(reader, ref entity));
            var feed = Assert.IsType<BasicLine>(entity.geometry);
            Assert.Equal(20, feed.EndPoint.y);
            Assert.Equal(10, feed.EndPoint.x);

            Assert.True(GCodeEntity.GetLine(reader, ref entity));
            var arc = Assert.IsType<BasicArc>(entity.geometry);
            Assert.Equal(ArcDirection.Clockwise, arc.Direction);
            Assert.Equal(20, arc.Center.x);
            Assert.Equal(20, arc.Center.y);
            Assert.Equal(30, arc.EndPoint.x);

            Assert.False(GCodeEntity.GetLine(reader, ref entity));
        }
    }
}
