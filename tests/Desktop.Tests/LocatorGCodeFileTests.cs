using System.IO;
using System.Linq;
using GarteLio.GallevanDatabase;
using Locator.Model;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    public class LocatorGCodeFileTests
    {
        [Fact]
        public void AToolpathIsReadAsLinesInSpaceLeavingOutThoseWithNoLength()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "G1 X10 Y0 Z1\nG1 X10 Y0 Z1\nG1 X10 Y5 Z1\n");
            try
            {
                using (var file = new GCodeFile(source, new MachineControlSettings()))
                {
                    Assert.Equal(2, file.Geometry.Count);
                    Assert.All(file.Geometry, g => Assert.IsType<Line3D>(g));
                    Assert.Equal(new[] { 0d, 1d, 0d }, new[] { ((Line3D)file.Geometry[1]).DrawingDirection.x, ((Line3D)file.Geometry[1]).DrawingDirection.y, ((Line3D)file.Geometry[1]).DrawingDirection.z });
                }
            }
            finally
            {
                File.Delete(source);
            }
        }
    }
}
