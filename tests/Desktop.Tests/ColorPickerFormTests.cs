using System.Drawing;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class ColorPickerFormTests
    {
        [Fact]
        public void TheColourSetIsTheColourPicked()
        {
            using (ColorPickerForm picker = new ColorPickerForm())
            {
                foreach (Color color in new[] { Color.FromArgb(255, 0, 0), Color.FromArgb(128, 128, 128), Color.FromArgb(30, 144, 200), Color.FromArgb(0, 0, 0) })
                {
                    picker.SelectedColor = color;
                    Color picked = picker.SelectedColor;
                    Assert.InRange(picked.R, color.R - 1, color.R + 1);
                    Assert.InRange(picked.G, color.G - 1, color.G + 1);
                    Assert.InRange(picked.B, color.B - 1, color.B + 1);
                }
            }
        }
    }
}
