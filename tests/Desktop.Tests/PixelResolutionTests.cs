using GarviZo.Unit;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class PixelResolutionTests
    {
        [Fact]
        public void ConvertsBetweenMillimetresAndPixels()
        {
            MillimetersPerPixel mmPerPixel = new MillimetersPerPixel(new Millimeter(5.0), 10.0);
            Assert.Equal(5.0, mmPerPixel.GetMM(10.0).value, 6);
            Assert.Equal(20.0, mmPerPixel.GetPixels(new Millimeter(10.0)), 6);
            Assert.Equal(4, mmPerPixel.GetClosestPixel(new Millimeter(1.75)));

            PixelsPerMillimeter pixelsPerMm = new PixelsPerMillimeter(10.0, new Millimeter(5.0));
            Assert.Equal(20.0, pixelsPerMm.GetPixels(new Millimeter(10.0)), 6);
            Assert.Equal(5.0, pixelsPerMm.GetMM(10.0).value, 6);
        }
    }
}
