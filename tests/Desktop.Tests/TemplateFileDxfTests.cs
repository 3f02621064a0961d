using System.Collections.Generic;
using System.IO;
using CalvoTia;
using GarteLio;
using GarviZo;
using PririRen;
using SSQuote;
using Xunit;

namespace Desktop.Tests
{
    public class TemplateFileDxfTests
    {
        [Fact]
        public void ATemplateIsWrittenToItsDxfAndReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "template-" + System.Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                var written = new TemplateFile(path, new History());
                Assert.Empty(written.GetAllContours());
                written.AddContour(new NestContour(new List<IBasicGeometry>
                {
                    new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(600, 0, 0)),
                    new BasicLine(new BasicPoint(600, 0, 0), new BasicPoint(600, 400, 0)),
                }));
                written.AddNote(new GartelioNote { Text = "Sink", TextAnchor = new BasicPoint(100, 100, 0) });
                Assert.True(written.Save());
                Assert.Contains("Sink", File.ReadAllText(path));

                var read = new TemplateFile(path, new History());
                NestContour contour = Assert.Single(read.GetAllContours());
                Assert.Equal(2, contour.Geometries.Count);
                Assert.Equal(1000, contour.Geometries[0].Length + contour.Geometries[1].Length, 3);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
