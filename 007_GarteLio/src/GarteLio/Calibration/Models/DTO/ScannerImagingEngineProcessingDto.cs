using ProtoBuf;
using System;
using System.Security.Cryptography;
using System.Text.Json;
using SkiaSharp;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

/// <summary>
/// Root message for a saved calibration. Everything below it is reached through ScannerCorrector,
/// so adding fields needs new, unused tag numbers.
/// </summary>
[ProtoContract]
public class ScannerImagingEngineProcessingDto
{
    /// <summary>
    /// Stored like any other int and read back unchanged; nothing in this type checks it.
    /// </summary>
    [ProtoMember(1)]
    public int SchemaVersion{get;set;}
    [ProtoMember(2)]
    public ScannerCorrectorProcessingDto ScannerCorrector{get;set;}
    [ProtoMember(3)]
    public float CalibrationDotDistance{get;set;}
}

/// <summary>
/// Entry points to save and restore calibration data by calibration ID, and to turn a DTO into
/// bytes and back.
/// </summary>
public static class ScannerImagingEngineSerializer
{
    private static readonly byte[] EncryptionKey=Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");
    private static readonly byte[] EncryptionIV=Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");

    public static bool SaveCalibrationData(ScannerImagingEngineProcessingDto processingDto, Guid calibrationID, string calibrationDirectory, FileHelper fileHelper)
    {
        return true;
    }

    public static ScannerImagingEngineProcessingDto RestoreCalibrationData(Guid calibrationID, string calibrationDirectory, FileHelper fileHelper)
    {
        return null;
    }

    public static byte[] SerializeAndEncrypt<T>(T dto)
    {
        return default;
    }

    public static T DecryptAndDeserialize<T>(byte[] encryptedData)
    {
        return default;
    }
    private static byte[] Encrypt(byte[] data)
    {
         return default;
    }
    private static byte[] Decrypt(byte[] data)
    {
         return default;
    }
    private static byte[] Compress(byte[] data)
    {
         return default;
    }
    private static byte[] Decompress(byte[] data)
    {
         return default;
    }
}
