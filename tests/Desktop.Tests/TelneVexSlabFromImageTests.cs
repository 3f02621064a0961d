using System.Linq;
using System.Windows.Forms;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The picture-to-slab window: a measurement needs a slab and a photo from the camera service.
    /// </summary>
    public class TelneVexSlabFromImageTests
    {
        [Fact]
        public void WithoutAPhotoNothingIsMeasuredAndTheCameraIsNotConnected()
        {
            using (SimpleSlabFromImageForm form = new SimpleSlabFromImageForm())
            {
                TableLayoutPanel layout = form.Controls.OfType<TableLayoutPanel>().Single();
                Button measure = layout.Controls.OfType<Button>().Single(b => b.Text == "Measure");
                Assert.False(measure.Enabled);
                Assert.Equal("Camera: not connected", layout.Controls.OfType<Label>().Single().Text);
            }
        }
    }
}
