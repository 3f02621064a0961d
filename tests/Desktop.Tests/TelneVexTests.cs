using System;
using System.Text;
using GarteLio;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    public class TelneVexTests
    {
        [Fact]
        public void LayoutNestDataRestoresFromXml()
        {
            var saw = new SawParameters("Blade", 350, 3.2, 5);
            var data = new DBNestData { Saw = saw, DXFPath = "job1/layout.dxf" };
            var copy = new DBNestData();
            copy.Deserialize(data.Serialize());
            Assert.Equal(saw, copy.Saw);
            Assert.Equal("job1/layout.dxf", copy.DXFPath);
            Assert.ThrowsAny<InvalidOperationException>(() => copy.Deserialize(Encoding.UTF8.GetBytes("<DBNestData><")));

            // the saw column holds the saw's own XML; broken or empty text leaves the saw in place
            copy.Saw = null;
            copy.RestoreSaw("<SawParameters><Name>Blade</Name><Diameter>350</Diameter><Kerf>3.2</Kerf><FixedOvertravel>5</FixedOvertravel></SawParameters>");
            Assert.Equal(saw, copy.Saw);
            copy.RestoreSaw("<SawParameters><broken");
            copy.RestoreSaw("");
            Assert.Equal(saw, copy.Saw);
        }
    }
}
