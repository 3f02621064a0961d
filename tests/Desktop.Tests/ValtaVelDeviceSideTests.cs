using System.Drawing;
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
    }
}
