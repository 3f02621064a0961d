using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ObtaNor.TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    public class SignOffTests
    {
        [Fact]
        public void SignOffZipHoldsOneEntryPerFileAndValidatesSelectedLayouts()
        {
            var model = new DigitalSignoffModel(null, Guid.Empty);
            var builder = new SignOffZipBuilder(model);
            Assert.Equal(new[] { "No layouts provided" }, builder.Validate());

            model.layouts.Add(new DigitalSignoffLayout { layoutId = 7 });
            model.layouts.Add(new DigitalSignoffLayout { layoutId = 8, Selected = false });
            builder.AddGlbFile("layout_7.glb", new byte[] { 1 });
            builder.AddGlbFile("output2d_7.png", new byte[] { 2 });
            builder.AddPicture2D("slab1", new byte[] { 3 });
            builder.AddPicture2D("slab12d.png", new byte[] { 4 });   // same entry, replaces
            builder.AddPicture3D("slab1", new byte[] { 5 });
            Assert.Equal(new[] { "Missing slab data CSV for layout 7" }, builder.Validate());

            using (var zip = new ZipArchive(new MemoryStream(builder.Build())))
            {
                var entries = zip.Entries.ToDictionary(e => e.FullName, e => { using (var s = e.Open()) return s.ReadByte(); });
                Assert.Equal(new Dictionary<string, int> { ["layout_7.glb"] = 1, ["output2d_7.png"] = 2, ["slab12d.png"] = 4, ["slab13d.png"] = 5 }, entries);
            }
        }
    }
}
