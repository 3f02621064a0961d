using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ObtaNor.GarteLio.Calibration;
using ObtaNor.GarteLio.Calibration.Models;
using ObtaNor.TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    public class ObtaNorTests
    {
        [Fact]
        public void D2CalibrationTwoPlaneScale()
        {
            // bottom plane 0.30 mm/px at 20 mm, top plane 0.20 mm/px at 0 mm, 50 mm marker 100 px apart
            var dto = D2Calibration.Calibrate(0.30, 20, 0.20, 0, 0.25, 50, 100);
            Assert.Equal(5000, dto.K_mm2, 9);
            Assert.Equal(20, dto.TBarMm, 9);
            Assert.Equal(12.5, dto.Dmm, 9);
            Assert.Equal(4.0, dto.KRefDeclaredMm, 9);

            // marker at 100 px: K / separation = 50, effective thickness 50 - 4 + 20 = 66
            var r = D2Calibration.InferFromAruco(dto, 100);
            Assert.Equal(66, r.DeclaredThicknessMm, 9);
            Assert.Equal(5000 * (20 - 66), r.DeclaredPlaneScaleMmPerPx, 6);
            Assert.Equal(20.0 / 66 * (0.20 - 0.30), r.BarDeltaMmSigned, 9);
            Assert.Equal("aruco_was_found", r.Method);

            Assert.Equal(0.225, D2Calibration.PixelScaleAt(dto, 10, 5, 0.30), 9);

            // the dto travels as protobuf in the slab blob
            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, dto);
                ms.Position = 0;
                var back = ProtoBuf.Serializer.Deserialize<D2CalibrationDto>(ms);
                Assert.Equal(dto.KRefDeclaredMm, back.KRefDeclaredMm);
                Assert.Equal(dto.SBarY_MmPerPx, back.SBarY_MmPerPx);
            }
        }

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
