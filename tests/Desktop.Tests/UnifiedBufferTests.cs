using System.Collections.Generic;
using System.Drawing;
using GarviZo;
using Imaging;
using PririRen;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class UnifiedBufferTests
    {
        private class Buffer : UnifiedBufferRenderedGeometry
        {
            public override TextureHandle AddTexture(EditableBitmap source, float texelSize) { return null; }
            public List<UnifiedBufferLine> Lines { get { return lines.DirectInnerList; } }
            public List<UnifiedBufferTriangle> Triangles { get { return triangles.DirectInnerList; } }
        }

        [Fact]
        public void ChainsBecomeSegmentsAndIndicesTriangles()
        {
            var buffer = new Buffer();
            var data = new UnifiedBufferContourData(BasicMatrix.Identity, BasicMatrix.Identity, BasicMatrix.Identity, Color.Red, 0, false);
            buffer.ContourData.Add(null);
            buffer.ContourData.Add(data);
            buffer.CurrentContourData = data;

            BasicPoint a = new BasicPoint(0, 0, 0), b = new BasicPoint(1, 0, 0), c = new BasicPoint(1, 1, 0);
            buffer.AddGeometry(new List<BasicPoint> { a });
            buffer.AddGeometry(new List<BasicPoint> { a, new BasicPoint(0, 0, 0), b, c });
            Assert.Equal(2, buffer.Lines.Count);
            Assert.True(buffer.Lines[0].line.Start == a && buffer.Lines[0].line.End == b && buffer.Lines[1].line.End == c);
            Assert.Equal(1u, buffer.Lines[1].contourDataIndex);

            buffer.AddGeometry(new List<BasicPoint> { a, b, c }, new List<uint> { 0, 1, 2, 2, 1 });
            Assert.Single(buffer.Triangles);
            Assert.True(buffer.Triangles[0].triangle.p2 == c);
        }

        [Fact]
        public void ContourDataUpdatesAreDirtyUntilReset()
        {
            var buffer = new Buffer();
            for (int i = 0; i < 3; i++)
                buffer.ContourData.Add(new UnifiedBufferContourData(BasicMatrix.Identity, BasicMatrix.Identity, BasicMatrix.Identity, Color.Red, 0, false));
            var after = new UnifiedBufferContourData(BasicMatrix.Identity, BasicMatrix.Identity, BasicMatrix.Identity, Color.Blue, 0, false);

            Assert.False(buffer.DirtyContourData);
            Assert.True(buffer.UpdateContourData(2, after));
            Assert.True(buffer.UpdateContourData(2, after));
            Assert.Same(after, buffer.ContourData[2]);
            Assert.Equal(new List<uint> { 2 }, buffer.DirtyList);
            Assert.True(buffer.DirtyContourData);

            buffer.DirtyContourData = false;
            Assert.False(buffer.DirtyContourData);
        }
    }
}
