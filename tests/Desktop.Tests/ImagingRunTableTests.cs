using System.Drawing;
using Imaging;
using Xunit;

namespace Desktop.Tests
{
    public class ImagingRunTableTests
    {
        private static BitImage MadeImage()
        {
            // a white 4x3 block at (2, 1) on a black 8x5 picture
            using (var bitmap = new Bitmap(8, 5))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Black);
                    graphics.FillRectangle(Brushes.White, 2, 1, 4, 3);
                }
                return new BitImage(new EditableBitmap(bitmap));
            }
        }

        [Fact]
        public void EachPixelKeepsTheRunOfSetPixelsToItsRight()
        {
            var table = new RLETable(MadeImage());

            Assert.Equal(new Size(4, 0), table.Get(2, 1));
            Assert.Equal(1, table.Get(5, 3).Width);
            Assert.Equal(0, table.Get(1, 1).Width);
            Assert.Equal(0, table.Get(2, 4).Width);
            Assert.Equal(3, table[2 * 8 + 3]);
        }
    }
}
