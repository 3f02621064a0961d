using System.Drawing;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The background options' colours: hue, saturation and brightness back to a colour.
    /// </summary>
    public class TelneVexBackgroundOptionsTests
    {
        [Fact]
        public void AColourComesBackFromItsHueSaturationAndBrightness()
        {
            foreach (Color colour in new[] { Color.FromArgb(255, 200, 120, 40), Color.FromArgb(128, 10, 90, 230), Color.FromArgb(255, 250, 240, 245), Color.FromArgb(255, 30, 200, 60) })
            {
                Color back = PMBackgroundOptionsForm.ColorFromAhsb(colour.A, colour.GetHue(), colour.GetSaturation(), colour.GetBrightness());
                Assert.Equal(colour.ToArgb(), back.ToArgb());
            }
            Assert.Equal(Color.FromArgb(255, 128, 128, 128).ToArgb(), PMBackgroundOptionsForm.ColorFromAhsb(255, 77, 0, 0.5f).ToArgb());
        }
    }
}
