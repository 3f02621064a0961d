/*
 * Stores a sensor-profile correction as six float sample lists, named as input/output pairs for
 * each RGB channel, plus an integer sample location. It is nested in ScannerCorrectorProcessingDto
 * and saved with the calibration under fixed protobuf field numbers.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using SkiaSharp;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

[ProtoContract]
public class SensorProfileCorrectionDto
{
    [ProtoMember(1)]
    public List<float> RedInputSamples{get;set;}
    [ProtoMember(2)]
    public List<float> GreenInputSamples{get;set;}
    [ProtoMember(3)]
    public List<float> BlueInputSamples{get;set;}
    [ProtoMember(4)]
    public List<float> RedOutputSamples{get;set;}
    [ProtoMember(5)]
    public List<float> GreenOutputSamples{get;set;}
    [ProtoMember(6)]
    public List<float> BlueOutputSamples{get;set;}
    [ProtoMember(7)]
    public int SensorSampleLocation{get;set;}
}
