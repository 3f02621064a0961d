/*
 * Defines protobuf-net contracts for float RGB colors and for five named calibration reference
 * colors, each held as a nested color message.
 */
using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    [ProtoContract]
    public class ColorFDto
    {
        /// <summary>
        /// Tag numbers identify each channel in serialized data, so renumbering them makes stored
        /// colors read back into the wrong channels.
        /// </summary>
        [ProtoMember(1)] public float Red { get; set; }
        [ProtoMember(2)] public float Green { get; set; }
        [ProtoMember(3)] public float Blue { get; set; }
    }
    
    [ProtoContract]
    public class KnownCalibrationColorsDto
    {
        [ProtoMember(1)] public ColorFDto AbsoluteBlack { get; set; }
        [ProtoMember(2)] public ColorFDto KnownBlack { get; set; }
        [ProtoMember(3)] public ColorFDto KnownGray { get; set; }
        [ProtoMember(4)] public ColorFDto KnownWhite { get; set; }
        [ProtoMember(5)] public ColorFDto AbsoluteWhite { get; set; }
    }
}
