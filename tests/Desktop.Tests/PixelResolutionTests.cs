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

        [Fact]
        public void APixelMayHaveAWidthAndAHeight()
        {
            MillimetersPerPixel scan = new MillimetersPerPixel(0.2, 0.4);
            Assert.Equal(0.2, scan.WidthMillimeters, 6);
            Assert.Equal(0.4, scan.HeightMillimeters, 6);
            Assert.Equal(0.3, scan.OnePixel.value, 6);
            Assert.False(scan.IsZero);
            Assert.True(new MillimetersPerPixel().IsZero);

            MillimetersPerPixel doubled = scan * 2.0;
            Assert.Equal(0.4, doubled.MillimetersPerPixelX, 6);
            Assert.Equal(0.8, doubled.MillimetersPerPixelY, 6);
        }
    }
}
