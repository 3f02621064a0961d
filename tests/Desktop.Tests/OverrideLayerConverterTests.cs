using System.Globalization;
using SSAdmin.Converters;
using Xunit;

namespace Desktop.Tests
{
    public class OverrideLayerConverterTests
    {
        // A layer that names no thickness is shown as it is; no layer overrides nothing.
        [Fact]
        public void ALayerNamingNoThicknessIsShownAsItIs()
        {
            var converter = new OverrideLayerConverter();

            Assert.Equal("Overriding current settings from Edges", converter.Convert("Edges", typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("Overriding current settings from Layer_x", converter.Convert("Layer_x", typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("Not overriding current settings", converter.Convert(null, typeof(string), null, CultureInfo.InvariantCulture));
        }
    }
}
