using System.Globalization;
using TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's index converter: the radio button of the selected index is checked.
    /// </summary>
    public class TelneVexConvertersTests
    {
        [Fact]
        public void TheRadioButtonOfTheSelectedIndexIsCheckedAndCheckingOneSelectsIt()
        {
            var converter = new IndexToBooleanConverter();
            Assert.Equal(true, converter.Convert(2, typeof(bool), "2", CultureInfo.InvariantCulture));
            Assert.Equal(false, converter.Convert(1, typeof(bool), "2", CultureInfo.InvariantCulture));
            Assert.Equal(3, converter.ConvertBack(true, typeof(int), "3", CultureInfo.InvariantCulture));
            Assert.Same(System.Windows.DependencyProperty.UnsetValue, converter.ConvertBack(false, typeof(int), "3", CultureInfo.InvariantCulture));
        }
    }
}
