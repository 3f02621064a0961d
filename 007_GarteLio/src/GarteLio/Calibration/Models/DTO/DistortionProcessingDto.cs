/*
 * Holds distortion-correction calibration values as a protobuf-net message: scalar geometry and
 * scale parameters, plus a list of two-component correction vectors.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    [ProtoContract]
    public class DistortionProcessingDto
    {
        [ProtoMember(1)] public float CameraNodalPointDistance { get; set; }
        /// <summary>
        /// An empty list writes no elements, so after reading back this property can be null rather
        /// than an empty list.
        /// </summary>
        [ProtoMember(2)] public List<Vector2Dto> CorrectionVectors { get; set; }
        [ProtoMember(3)] public int SensorHeight { get; set; }
        [ProtoMember(4)] public float TopPlaneZ { get; set; }
        [ProtoMember(5)] public float BottomPlaneZ { get; set; }
        [ProtoMember(6)] public float OpticalCenterY { get; set; }
        [ProtoMember(7)] public float OpticalCenterX { get; set; }
        [ProtoMember(8)] public float XScale { get; set; }
    }
}
