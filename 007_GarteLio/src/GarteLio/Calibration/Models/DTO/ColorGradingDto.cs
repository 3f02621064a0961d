/*
 * Holds colour-grading curves as float arrays named in input/output pairs, three for the red,
 * green and blue channels and three for the L, A and B channels. It is stored under protobuf field
 * numbers 1 to 12 as part of ScannerCorrectorProcessingDto.
 */
using ProtoBuf;
using System.Security.Cryptography;
using System.Text.Json;
using SkiaSharp;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

[ProtoContract]
public class ColorGradingDto
{
    /// <summary>
    /// These field numbers are what identifies each value in saved calibration files, so
    /// renumbering or reusing one makes old files load into the wrong member.
    /// </summary>
    [ProtoMember(1)]
    public float[] NPatchInputRed{get;set;}
    [ProtoMember(2)]
    public float[] NPatchInputGreen{get;set;}
    [ProtoMember(3)]
    public float[] NPatchInputBlue{get;set;}
    [ProtoMember(4)]
    public float[] NPatchOutputRed{get;set;}
    [ProtoMember(5)]
    public float[] NPatchOutputGreen{get;set;}
    [ProtoMember(6)]
    public float[] NPatchOutputBlue{get;set;}
    [ProtoMember(7)]
    public float[] LInput{get;set;}
    [ProtoMember(8)]
    public float[] LOutput{get;set;}
    [ProtoMember(9)]
    public float[] AInput{get;set;}
    [ProtoMember(10)]
    public float[] AOutput{get;set;}
    [ProtoMember(11)]
    public float[] BInput{get;set;}
    [ProtoMember(12)]
    public float[] BOutput{get;set;}
}
