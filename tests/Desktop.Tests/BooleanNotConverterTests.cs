using System.Globalization;
using UpdateUtilization;
using Xunit;

namespace Desktop.Tests
{
    public class BooleanNotConverterTests
    {
        [Fact]
        public void ConvertsToTheNotValueAndBack()
        {
            var converter = new BooleanNotConverter();
            Assert.Equal("False", converter.Convert(true, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("True", converter.Convert(false, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal(false, converter.ConvertBack("True", typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.Equal(true, converter.ConvertBack("False", typeof(bool), null, CultureInfo.InvariantCulture));
        }
    }
}
