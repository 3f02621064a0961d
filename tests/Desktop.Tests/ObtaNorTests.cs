using System;
using System.IO;
using ObtaNor.GarteLio.Calibration;
using ObtaNor.GarteLio.Calibration.Models;
using Xunit;

namespace Desktop.Tests
{
    public class ObtaNorTests
    {
        [Fact]
        public void D2CalibrationKeepsEachPlanesScaleWithItsThickness()
        {
            // top plane declared thicker: bottom 0.30 mm/px at 0 mm, top 0.20 mm/px at 20 mm
            var dto = D2Calibration.Calibrate(0.30, 0, 0.20, 20, 0.25, 50, 100);
            Assert.Equal((20.0, 0.20), (dto.TBottomMm, dto.SBottomY_MmPerPx));
            Assert.Equal((0.0, 0.30), (dto.TTopMm, dto.STopY_MmPerPx));
        }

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
            Assert.Equal(5000 * (66 - 0), r.DeclaredPlaneScaleMmPerPx, 6);
            Assert.Equal(20.0 / 66 * (0.20 - 0.30), r.BarDeltaMmSigned, 9);
            Assert.Equal(25, D2Calibration.InferFromAruco(dto, 125).BarDeltaPxSigned, 9);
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
    }
}
