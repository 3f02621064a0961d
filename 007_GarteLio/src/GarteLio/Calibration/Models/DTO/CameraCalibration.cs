using System.Collections.Generic;
using System.Drawing;
using ProtoBuf;

namespace GarteLio.Calibration.Models.DTO
{
    //Size of normal Trajectory
    //Zheight of normal trajectory(top and bottom will be mixed up)
    //Alignment Dot
    [ProtoContract]
    public class CameraCalibrationPlaneDto
    {
        /// <summary>
        /// Top and bottom planes are told apart by the property holding them, not by this value.
        /// </summary>
        [ProtoMember(1)] public float ZHeight { get; set; }
        [ProtoMember(2)] public List<CalibrationDotDto> Dots { get; set; }
        [ProtoMember(3)] public int DotSize { get; set; }
        /// <summary>
        /// An index into Dots, so it is only meaningful while the list order is kept.
        /// </summary>
        [ProtoMember(4)] public int AlignmentDotIndex { get; set; }
    }

    /// <summary>
    /// Each dot pairs where it was seen with where it should be, so distortion models can be fitted
    /// from the pair.
    /// </summary>
    [ProtoContract]
    public class CalibrationDotDto
    {
        //These coordinates in both used for model generation.
        //The two coordinates have to be able to map even when two scanners are combined.
        //That is the coordinates must be with the same datum.
        //When used for final use, both are used to generate intermediate transformed coordinates.
        [ProtoMember(1)] public PointDto DistortedLocation { get; set; } //x,y,z
                /// <summary>
                /// Must share the same datum as DistortedLocation, including when two scanners are
                /// combined.
                /// </summary>
                [ProtoMember(2)] public PointDto CorrectedLocation{ get; set; } //x,y,z
        [ProtoMember(3)] public ColorBarSamplesDto ColorSamples { get; set; }
    }

    [ProtoContract]
    public class ColorBarSamplesDto
    {
        [ProtoMember(1)] public ColorFDto Black { get; set; }
        [ProtoMember(2)] public ColorFDto Gray { get; set; }
        [ProtoMember(3)] public ColorFDto White { get; set; }
    }

    [ProtoContract]
    public class CameraCorrectionCalibrationDto
    {
        [ProtoMember(1)] public int CameraIndex { get; set; }
        [ProtoMember(2)] public CameraCalibrationPlaneDto TopPlane { get; set; }
        [ProtoMember(3)] public CameraCalibrationPlaneDto BottomPlane { get; set; }
        [ProtoMember(4)] public PointDto OpticalCenter { get; set; }
        /// <summary>
        /// An index into a plane's Dots, so reordering that list changes which dot it names.
        /// </summary>
        [ProtoMember(5)] public int OpticalReferenceDotIndex { get; set; }
        [ProtoMember(6)] public int SensorHeight { get; set; }
    }

    [ProtoContract]
    public class ScannerCorrectorCalibrationDto
    {
        [ProtoMember(1)] public List<CameraCorrectionCalibrationDto> Cameras { get; set; }
        /// <summary>
        /// These arrays are separate lists of floats, so nothing here ties their lengths to the
        /// count of Cameras.
        /// </summary>
        [ProtoMember(2)] public float[] CameraXOffsets { get; set; }
        [ProtoMember(3)] public float[] CameraYOffsets { get; set; }
        [ProtoMember(4)] public float[] BlendWidths { get; set; }
        [ProtoMember(5)] public float[] BlendYPositions { get; set; }
    }

    [ProtoContract]
    public class ScannerImagingEngineCalibrationDto
    {
        /// <summary>
        /// A new instance starts at 1, but protobuf-net leaves a member off the wire when it equals
        /// the default, so readers should not rely on it being present.
        /// </summary>
        [ProtoMember(1)] public int SchemaVersion { get; set; } = 1; // allows future changes

        // From calibration card spec & projector measurement
        [ProtoMember(2)] public float CalibrationDotDistance { get; set; } // center-to-center
        [ProtoMember(3)] public float DotInterval { get; set; } // projected grid pitch

        // From capture time
        [ProtoMember(4)] public PointDto LocalOrigin { get; set; }
        [ProtoMember(5)] public int LightingTemperature { get; set; } // K, informs lighting LUTs
        
        /// <summary>
        /// Field numbers are the wire identity, so renumbering any member breaks reading stored
        /// data.
        /// </summary>
        [ProtoMember(6)] public CameraTopology Topology { get; set; }
        [ProtoMember(7)] public ScannerCorrectorCalibrationDto Corrector { get; set; }
    }
}
