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

        [Fact]
        public void ANoteOfTwoLinesIsSavedSoThatTheTemplateReadsBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "template-" + System.Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                var written = new TemplateFile(path, new History());
                written.AddContour(new NestContour(new List<IBasicGeometry> { new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(600, 0, 0)) }));
                written.AddNote(new GartelioNote { Text = "Front\nedge", TextAnchor = new BasicPoint(100, 100, 0) });
                Assert.True(written.Save());

                Assert.Single(new TemplateFile(path, new History()).GetAllContours());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AClockwiseArcIsSavedAsTheSameArc()
        {
            string path = Path.Combine(Path.GetTempPath(), "template-" + System.Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                var written = new TemplateFile(path, new History());
                written.AddContour(new NestContour(new List<IBasicGeometry> { new BasicArc(new BasicPoint(0, 0, 0), new BasicPoint(0, 10, 0), new BasicPoint(10, 0, 0), ArcDirection.Clockwise) }));
                Assert.True(written.Save());

                IBasicGeometry arc = Assert.Single(Assert.Single(new TemplateFile(path, new History()).GetAllContours()).Geometries);
                Assert.Equal(5 * System.Math.PI, arc.Length, 6);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
