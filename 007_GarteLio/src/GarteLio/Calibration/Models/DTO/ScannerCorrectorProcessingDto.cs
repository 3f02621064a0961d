/*
 * Groups the correction data nested inside a saved calibration. It nests further DTOs for grading,
 * sensor-profile correction and the top black, gray and white averages. It keeps per-camera arrays
 * alongside them, all under fixed protobuf field numbers.
 */
using ProtoBuf;
using System.Security.Cryptography;
using System.Text.Json;
using SkiaSharp;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

[ProtoContract]
public class ScannerCorrectorProcessingDto
{
    [ProtoMember(1)]
    public int SensorHeight{get;set;}
    [ProtoMember(2)]
    public ScannerCameraCorrectionProcessingDto[] Cameras{get;set;}
    [ProtoMember(3)]
    public ColorGradingDto Grading{get;set;}
    [ProtoMember(4)]
    public SensorProfileCorrectionDto SensorProfileCorrection{get;set;}
    [ProtoMember(5)]
    public ColorFDto TopBlackAvg{get;set;}
    [ProtoMember(6)]
    public ColorFDto TopGrayAvg{get;set;}
    [ProtoMember(7)]
    public ColorFDto TopWhiteAvg{get;set;}
    /// <summary>
    /// The offset and blend arrays are plain repeated protobuf fields, and nothing in this type
    /// ties their lengths to the number of Cameras.
    /// </summary>
    [ProtoMember(8)]
    public float[] CameraXOffsets { get; set; }
    [ProtoMember(9)]
    public float[] CameraYOffsets { get; set; }
    [ProtoMember(10)]
    public float[] BlendWidths { get; set; }
    [ProtoMember(11)]
    public float[] BlendYPositions { get; set; }
}
