using System.IO;
using System.Xml.Serialization;
using GarviZo;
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

            // A square metre is a million square millimetres: 8 million pixels of 0.5 by 0.25 mm.
            Assert.Equal(8e6, new MillimetersPerPixel(0.5, 0.25).GetPixels(new UnitArea<Meter>(1)), 3);

            // Through XML each keeps its size, a pixel's width and height their own.
            MillimetersPerPixel read = ThroughXml(new MillimetersPerPixel(0.5, 0.25));
            Assert.Equal(0.5, read.MillimetersPerPixelX, 9);
            Assert.Equal(0.25, read.MillimetersPerPixelY, 9);
            Assert.Equal(20.0, ThroughXml(pixelsPerMm).GetPixels(new Millimeter(10.0)), 6);
        }

        [Fact]
        public void PixelTestConstructorPassesTheValueAsANumber()
        {
            Assert.Equal("new ValtaVel.Pixel(2.5)", new Pixel(2.5).AsTestConstructor());
        }

        static T ThroughXml<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, value);
            return (T)serializer.Deserialize(new StringReader(text.ToString()));
        }
    }
}
