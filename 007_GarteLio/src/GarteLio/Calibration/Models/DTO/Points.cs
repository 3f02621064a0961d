/*
 * Declares protobuf-net messages for 2D float points and vectors, which share one field layout,
 * and a millimeter-to-pixel ratio.
 */
using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    [ProtoContract]
    public class PointDto
    {
        [ProtoMember(1)] public float X { get; set; }
        [ProtoMember(2)] public float Y { get; set; }
    }

    [ProtoContract]
    public class Vector2Dto
    {
        [ProtoMember(1)] public float X { get; set; }
        [ProtoMember(2)] public float Y { get; set; }
    }

    [ProtoContract]
    public class MillimetersPerPixelDto
    {
        /// <summary>
        /// The ratio is stored as two separate terms rather than one quotient, so readers compute
        /// it themselves.
        /// </summary>
        [ProtoMember(1)] public float Millimeters { get; set; }
        [ProtoMember(2)] public float Pixels { get; set; }
    }
}
