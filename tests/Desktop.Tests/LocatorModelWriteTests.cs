using System.Collections.Generic;
using System.IO;
using GarteLio.GallevanDatabase;
using Locator.Model;
using GarviZo;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class LocatorModelWriteTests
    {
        [Fact]
        public void TheLocatorGeometryIsWrittenToADxfFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "locator-" + System.Guid.NewGuid() + ".dxf");
            try
            {
                using (var model = new LocatorModel(new ConnectionParameters(), true))
                {
                    model.Geometry.Add(new BasicLine(new BasicPoint(0, 0), new BasicPoint(100, 0)));
                    model.WriteDXF(path);
                }

                var read = new List<IBasicGeometry>();
                var reader = new ZENTAREN.DXFFile(path);
                reader.GeometryHandler += read.Add;
                Assert.True(reader.Read());
                Assert.Equal(100, Assert.Single(read).Length, 6);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnInchDxfOfTheLocatorReadsBackAtItsSize()
        {
            string path = Path.Combine(Path.GetTempPath(), "locator-" + System.Guid.NewGuid() + ".dxf");
            Locator.Properties.Settings.Default.LocatorModuleInch = true;
            try
            {
                using (var model = new LocatorModel(new ConnectionParameters(), true))
                {
                    model.Geometry.Add(new BasicLine(new BasicPoint(0, 0), new BasicPoint(100, 0)));
                    model.WriteDXF(path);
                    Assert.True(model.OpenDXF(path));
                    Assert.Equal(100, Assert.Single(model.Geometry).Length, 6);
                }
            }
            finally
            {
                Locator.Properties.Settings.Default.LocatorModuleInch = false;
                File.Delete(path);
            }
        }
    }
}
