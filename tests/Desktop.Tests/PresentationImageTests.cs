using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class PresentationImageTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "presentation-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private PresentationOptions Options() => new PresentationOptions { Width = 100, Height = 100, MarginLeft = 10, MarginRight = 10, MarginTop = 10, MarginBottom = 10, BackgroundColor = Color.Blue };

        [Fact]
        public void TheSlabIsFittedInsideTheMarginsOnTheBackgroundColour()
        {
            Directory.CreateDirectory(folder);
            string slabImage = Path.Combine(folder, "slab.png");
            using (var slab = new Bitmap(40, 20))
            {
                using (var graphics = Graphics.FromImage(slab))
                    graphics.Clear(Color.Red);
                slab.Save(slabImage, ImageFormat.Png);
            }
            var presentation = new PresentationDirectory(Path.Combine(folder, "Presentation"));
            var slabEntry = new PresentationDirectory.PresentationSlab(Guid.NewGuid(), slabImage);

            Assert.True(presentation.Update(slabEntry, Options()));

            // 40 x 20 fitted into the 80 x 80 inside the margins: 80 x 40, from y 30 to 70.
            using (var written = new Bitmap(presentation.GetImagePath(slabEntry, Options())))
            {
                Assert.True(written.GetPixel(50, 50).R > 200 && written.GetPixel(50, 50).B < 60);
                Assert.True(written.GetPixel(50, 20).B > 200 && written.GetPixel(50, 20).R < 60);
                Assert.True(written.GetPixel(5, 50).B > 200);
            }
        }

        [Fact]
        public void AJpegSlabIsDrawnOverTheBackgroundPicture()
        {
            Directory.CreateDirectory(folder);
            string slabImage = Path.Combine(folder, "Image.jpg"), picture = Path.Combine(folder, "background.png");
            foreach (var (file, colour, format) in new[] { (slabImage, Color.Red, ImageFormat.Jpeg), (picture, Color.Lime, ImageFormat.Png) })
                using (var bitmap = new Bitmap(40, 20))
                {
                    using (var graphics = Graphics.FromImage(bitmap))
                        graphics.Clear(colour);
                    bitmap.Save(file, format);
                }
            var presentation = new PresentationDirectory(Path.Combine(folder, "Presentation"));
            var slabEntry = new PresentationDirectory.PresentationSlab(Guid.NewGuid(), slabImage);
            PresentationOptions options = Options();
            options.BackgroundIsImage = true;
            options.BackgroundImage = picture;

            Assert.True(presentation.Update(slabEntry, options));

            using (var written = new Bitmap(presentation.GetImagePath(slabEntry, options)))
            {
                Assert.True(written.GetPixel(50, 50).R > 200 && written.GetPixel(50, 50).G < 60);
                Assert.True(written.GetPixel(50, 20).G > 200 && written.GetPixel(50, 20).R < 60);
            }
        }

        [Fact]
        public void ASlabWithoutAnImageIsNotWritten()
        {
            var presentation = new PresentationDirectory(folder);
            var slabEntry = new PresentationDirectory.PresentationSlab(Guid.NewGuid(), Path.Combine(folder, "none.jpg"));

            Assert.False(presentation.Update(slabEntry, Options()));
            Assert.False(File.Exists(presentation.GetImagePath(slabEntry, Options())));
        }
    }
}
