using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Imaging;
using Xunit;
using ZENTAREN;

namespace Desktop.Tests
{
    public class JPGSaverTests
    {
        [Fact]
        public void TheQualitySliderSetsTheOptimizersQuality()
        {
            using (var source = new Bitmap(64, 48))
            using (var dialog = new JPGSaverDialog(ImageOptimizer.FromBitmap(new EditableBitmap(source), 80, int.MaxValue)))
            {
                var quality = (RenveNex.Slider)dialog.Controls.Find("ImageOptimizerQualitySlider", true).Single();
                long before = dialog.Optimizer.DiskSize;

                quality.Value = 10;

                Assert.Equal(10, dialog.Optimizer.Quality);
                Assert.NotEqual(before, dialog.Optimizer.DiskSize);
            }
        }

        [Fact]
        public void WithASizeLimitTheMaxSizeSliderCountsKilobytes()
        {
            using (var source = new Bitmap(64, 48))
            using (var dialog = new JPGSaverDialog(ImageOptimizer.FromBitmap(new EditableBitmap(source), 80, 300 * 1024)))
            {
                var maxSize = (RenveNex.Slider)dialog.Controls.Find("ImageOptimizerMaxSizeSlider", true).Single();
                Assert.Equal(300, maxSize.Value);
                Assert.Equal("307200", dialog.Controls.Find("ImageOptimizerMaxSizeTextBox", true).Single().Text);

                maxSize.Value = 2;

                Assert.Equal(2048, dialog.Optimizer.MaxDiskSize);
            }
        }

        [Fact]
        public void WithASizeLimitTheQualitySliderSetsTheQuality()
        {
            using (var source = new Bitmap(64, 48))
            using (var dialog = new JPGSaverDialog(ImageOptimizer.FromBitmap(new EditableBitmap(source), 80, 300 * 1024)))
            {
                var quality = (RenveNex.Slider)dialog.Controls.Find("ImageOptimizerQualitySlider", true).Single();

                quality.Value = 10;

                Assert.Equal(10, dialog.Optimizer.Quality);
                Assert.Equal(300 * 1024, dialog.Optimizer.MaxDiskSize);
            }
        }
    }
}
