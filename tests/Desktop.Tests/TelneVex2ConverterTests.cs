using System.Globalization;
using TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    public class TelneVex2ConverterTests
    {
        // A radio button is checked when the selected index is its own, given as text in XAML.
        [Fact]
        public void TheButtonOfTheSelectedIndexIsChecked()
        {
            var converter = new IndexToBooleanConverter();

            Assert.Equal(true, converter.Convert(2, typeof(bool), "2", CultureInfo.InvariantCulture));
            Assert.Equal(false, converter.Convert(1, typeof(bool), "2", CultureInfo.InvariantCulture));
            Assert.Equal(false, converter.Convert(null, typeof(bool), "2", CultureInfo.InvariantCulture));
        }
    }
}
