using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using GarviZo;
using PririRen;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class ValtaVelDeviceSideTests
    {
        [Fact]
        public void TextBoxIsPlacedSoItsAnchorSitsOnThePoint()
        {
            Point at = new Point(100, 50);
            Size size = new Size(40, 10);
            Assert.Equal(new Point(100, 50), D3DView.AnchorText(at, size, TextAnchor.UpperLeft));
            Assert.Equal(new Point(60, 40), D3DView.AnchorText(at, size, TextAnchor.LowerRight));
            Assert.Equal(new Point(80, 45), D3DView.AnchorText(at, size, TextAnchor.Center));
            Assert.Equal(new Point(80, 50), D3DView.AnchorText(at, size, TextAnchor.UpperCenter));
            Assert.Equal(new Point(100, 45), D3DView.AnchorText(at, size, TextAnchor.CenterLeft));
        }

        [Fact]
        public void GeometryRenderedBetweenBeginAndEndIsCollectedWithoutADevice()
        {
            using (D3DView view = new D3DView())
            {
                view.BeginBuildRenderedGeometry();
                view.SetColor(Color.Red);
                view.Render(new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(10, 0, 0)));
                view.Render(new BasicTriangle(new BasicPoint(0, 0, 0), new BasicPoint(1, 0, 0), new BasicPoint(0, 1, 0)));
                RenderedGeometry geometry = view.EndBuildRenderedGeometry();

                IList lines = (IList)typeof(RenderedGeometry).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(geometry);
                IList triangles = (IList)typeof(RenderedGeometry).GetField("triangles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(geometry);
                Assert.Equal(1, lines.Count);
                Assert.Equal(1, triangles.Count);
                Tuple<Color, BasicLine> line = (Tuple<Color, BasicLine>)lines[0];
                Assert.Equal(Color.Red.ToArgb(), line.Item1.ToArgb());
                Assert.Equal(10, line.Item2.End.x, 5);
            }
        }
    
        [Fact]
        public void Direct3D11ViewCollectsBuiltGeometryWithItsColoursWithoutADevice()
        {
            using (D3D11View view = new D3D11View())
            {
                view.BeginBuildRenderedGeometry();
                view.SetColor(Color.FromArgb(255, 0, 128, 255));
                view.Render(new List<BasicPoint> { new BasicPoint(0, 0, 0), new BasicPoint(1, 0, 0), new BasicPoint(1, 1, 0) });
                RenderedGeometry geometry = view.EndBuildRenderedGeometry();

                IList lines = (IList)typeof(RenderedGeometry).GetField("lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(geometry);
                Assert.Equal(3, lines.Count);
                Tuple<Color, BasicLine> closing = (Tuple<Color, BasicLine>)lines[2];
                Assert.Equal(Color.FromArgb(255, 0, 128, 255).ToArgb(), closing.Item1.ToArgb());
                Assert.Equal(0, closing.Item2.End.x, 5);
            }
        }
    }
}
