using System;
using System.IO;
using FenreLor;
using GarteLio;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// A .nest layout keeps each slab's contours (its outline and the remnants drawn on it) with
    /// their groups and tags.
    /// </summary>
    public class TelneVexRemnantFileTests
    {
        [Fact]
        public void ASlabsRemnantOutlinesComeBackWithTheirGroupAndTag()
        {
            string file = Path.Combine(Path.GetTempPath(), "TelneVexRemnantFileTests.nest");
            using (TelneVexForm form = new TelneVexForm())
            {
                NestSlab slab = new NestSlab { Guid = Guid.NewGuid() };
                NestContour remnant = new NestContour { type = "Remnant", Group = "Offcuts" };
                remnant.points.Add(new ContourPoint(0, 0));
                remnant.points.Add(new ContourPoint(100, 0));
                remnant.points.Add(new ContourPoint(100, 50));
                slab.ContourList.Add(new SlabNestContour());
                slab.ContourList.Add(remnant);
                form.Layout.slabs.Add(slab);
                form.Layout.slabs.Add(new NestSlab { Guid = Guid.NewGuid() });
                Assert.True(form.SaveLayout(file));

                Assert.True(form.OpenLayout(file));
                NestSlab back = form.Layout.slabs[0];
                Assert.Equal(slab.Guid, back.Guid);
                Assert.Equal(2, back.ContourList.Count);
                Assert.True(back.ContourList[0].IsOuterContour);
                Assert.Equal("Remnant", back.ContourList[1].type);
                Assert.Equal("Offcuts", back.ContourList[1].Group);
                Assert.Equal(new[] { 0.0, 100, 100 }, back.ContourList[1].points.ConvertAll(p => p.x));
                Assert.Empty(form.Layout.slabs[1].ContourList);
            }
            File.Delete(file);
        }
    }
}
