using System.Data;
using System.Windows.Forms;
using GalviNia;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationMismatchFormTests
    {
        private static CalibrationData2 Calibration()
        {
            CalibrationData2 calibration = new CalibrationData2(null, CalibrationData2.Stages.Stage0);
            calibration.RefSpec = new CalibrationData2.ReferenceSpec { Width = 6000, Height = 4000, BitDepth = 14, ShutterMode = "Electronic" };
            return calibration;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ListsCameraAgainstPhotoOnlyWhenTheyDiffer()
        {
            SimpleEXIFData photo = new SimpleEXIFData { ImageWidth = 6000, ImageHeight = 4000, BitsPerSample = 12, ShutterMode = "Electronic" };
            using (CalibrationMismatchForm form = new CalibrationMismatchForm("slab.jpg", Calibration(), photo, true, 1.25))
            {
                DataTable table = (DataTable)Find<DataGridView>(form, "mismatchGrid").DataSource;
                Assert.Equal(4, table.Rows.Count);
                Assert.Equal("Bit Depth", table.Rows[2][0]);
                Assert.Equal("14", table.Rows[2][1]);
                Assert.Equal("12", table.Rows[2][2]);
                Assert.Equal("6000", table.Rows[0][2]);
                Assert.Contains("6000 x 4000, 14 bit, Electronic", Find<Label>(form, "mismatchLabel").Text);
                Assert.Equal("Camera recalculated: aspect ratio changed from 1.5 to 1.25.", Find<Label>(form, "aspectRatioLabel").Text);
            }

            photo.BitsPerSample = 14;
            using (CalibrationMismatchForm form = new CalibrationMismatchForm("slab.jpg", Calibration(), photo, false, 1.5))
            {
                Assert.Null(Find<DataGridView>(form, "mismatchGrid").DataSource);
                Assert.Equal("", Find<Label>(form, "aspectRatioLabel").Text);
            }
        }
    }
}
