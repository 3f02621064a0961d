/*
 * Describes lighting-correction calibration data for protobuf-net serialization. A corrector
 * message holds two plane heights, the sampled black, gray and white bars for each plane, and five
 * reference colors. Each bar pairs one sampled color with its StartX to EndX span.
 */
using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    [ProtoContract]
    public class ColorBarSampleDto
    {
        [ProtoMember(1)] public ColorFDto Sample { get; set; }
        [ProtoMember(2)] public int StartX { get; set; }
        [ProtoMember(3)] public int EndX { get; set; }
    }
    
    [ProtoContract]
    public class PlaneColorsDto
    {
        /// <summary>
        /// These arrays are repeated fields, so a plane with no bars of a kind reads back as null.
        /// </summary>
        [ProtoMember(1)] public ColorBarSampleDto[] BlackBars { get; set; }
        [ProtoMember(2)] public ColorBarSampleDto[] GrayBars { get; set; }
        [ProtoMember(3)] public ColorBarSampleDto[] WhiteBars { get; set; }
    }
    
    [ProtoContract]
    public class LightingCorrectorDto
    {
        [ProtoMember(1)] public float TopPlaneZ { get; set; }
        [ProtoMember(2)] public float BottomPlaneZ { get; set; }
        [ProtoMember(3)] public PlaneColorsDto TopPlane { get; set; }
        [ProtoMember(4)] public PlaneColorsDto BottomPlane { get; set; }
        /// <summary>
        /// Tags 5 to 9 run from ReferenceZero to ReferenceOne and must stay fixed for stored data
        /// to load correctly.
        /// </summary>
        [ProtoMember(5)] public ColorFDto ReferenceZero { get; set; }
        [ProtoMember(6)] public ColorFDto ReferenceBlack { get; set; }
        [ProtoMember(7)] public ColorFDto ReferenceGray { get; set; }
        [ProtoMember(8)] public ColorFDto ReferenceWhite { get; set; }
        [ProtoMember(9)] public ColorFDto ReferenceOne { get; set; }
    }
}
