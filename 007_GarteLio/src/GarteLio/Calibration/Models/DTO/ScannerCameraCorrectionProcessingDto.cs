using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    [ProtoContract]
    public class ScannerCameraCorrectionProcessingDto
    {
        // Header / shard selection
        [ProtoMember(1)] public int CameraIndex { get; set; }

        // Optics → Geometry (per-shard models)
        [ProtoMember(2)] public DistortionProcessingDto Distortion { get; set; }

        // Photometric models
        [ProtoMember(3)] public LightingCorrectorDto Lighting { get; set; }

        // Geometry summary (use actual camera’s top/bottom planes Z)
        [ProtoMember(4)] public float TopPlaneZ { get; set; }
        /// <summary>
        /// Kept next to TopPlaneZ so the depth range can be read without the full calibration data.
        /// </summary>
        [ProtoMember(5)] public float BottomPlaneZ { get; set; }

// Optical center & dimensions
        [ProtoMember(6)] public PointDto OpticalCenter { get; set; } // (X,Y,Z) mm
        [ProtoMember(7)] public int SensorHeight { get; set; }       // px
        [ProtoMember(8)] public PointDto NaturalOrigin { get; set; }
        
        /// <summary>
        /// The full calibration is carried alongside the summary fields above, so the two can
        /// disagree if edited separately.
        /// </summary>
        [ProtoMember(9)] public CameraCorrectionCalibrationDto CalibrationData { get; set; }
    }
}
