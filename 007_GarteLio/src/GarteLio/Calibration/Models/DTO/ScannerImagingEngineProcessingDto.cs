/*
 * Saves and loads a calibration as one file per calibration ID. On save, the DTO tree is
 * serialized with protobuf-net, gzip-compressed and AES-encrypted, and restore runs the same steps
 * in reverse. Encrypt and Decrypt share one static key and IV, so a file reads back only with the
 * pair that wrote it.
 */
using ProtoBuf;
using System;
using System.Security.Cryptography;
using System.Text.Json;
using SkiaSharp;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

[ProtoContract]
public class ScannerImagingEngineProcessingDto
{
    /// <summary>
    /// Stored as given, and nothing in this serializer compares it on restore.
    /// </summary>
    [ProtoMember(1)]
    public int SchemaVersion{get;set;}
    [ProtoMember(2)]
    public ScannerCorrectorProcessingDto ScannerCorrector{get;set;}
    [ProtoMember(3)]
    public float CalibrationDotDistance{get;set;}
}

public static class ScannerImagingEngineSerializer
{
    private static readonly byte[] EncryptionKey=Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");
    private static readonly byte[] EncryptionIV=Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");

    /// <summary>
    /// The calibration is stored in the calibration folder as one file named by its ID.
    /// </summary>
    public static bool SaveCalibrationData(ScannerImagingEngineProcessingDto processingDto, Guid calibrationID, string calibrationDirectory, FileHelper fileHelper)
    {
        // A null DTO returns false before touching the disk; otherwise the result is whatever
        // SaveFile reports.
        if (processingDto == null)
            return false;
        return fileHelper.SaveFile(SerializeAndEncrypt(processingDto), CalibrationFile(calibrationID, calibrationDirectory));
    }

    /// <summary>
    /// Null when the calibration has no file.
    /// </summary>
    public static ScannerImagingEngineProcessingDto RestoreCalibrationData(Guid calibrationID, string calibrationDirectory, FileHelper fileHelper)
    {
        string file = CalibrationFile(calibrationID, calibrationDirectory);
        // A missing file gives null, but a file whose decryption or decompression fails throws
        // instead of returning null.
        if (!fileHelper.FileExists(file))
            return null;
        using (var stored = fileHelper.RestoreFile(file))
            return stored == null ? null : DecryptAndDeserialize<ScannerImagingEngineProcessingDto>(stored.ToArray());
    }

    private static string CalibrationFile(Guid calibrationID, string calibrationDirectory)
    {
        // For example, ID 3f2504e0-4f89-11d3-9a0c-0305e82c3301 maps to
        // 3f2504e0-4f89-11d3-9a0c-0305e82c3301.calibration inside the directory.
        return FileHelper.Combine(calibrationDirectory, calibrationID + ".calibration");
    }

    /// <summary>
    /// Protocol buffers, compressed, then encrypted.
    /// </summary>
    public static byte[] SerializeAndEncrypt<T>(T dto)
    {
        using (var stream = new System.IO.MemoryStream())
        {
            Serializer.Serialize(stream, dto);
            // Compression has to come before encryption because encrypted bytes look random and
            // would not shrink.
            return Encrypt(Compress(stream.ToArray()));
        }
    }

    public static T DecryptAndDeserialize<T>(byte[] encryptedData)
    {
        // Undoes SerializeAndEncrypt in reverse order: decrypt, then decompress, then parse.
        using (var stream = new System.IO.MemoryStream(Decompress(Decrypt(encryptedData))))
            return Serializer.Deserialize<T>(stream);
    }
    private static byte[] Encrypt(byte[] data)
    {
        // Aes.Create defaults to CBC with PKCS7 padding, so the output rounds up to whole 16-byte
        // blocks, and 20 input bytes become 32.
        using (var aes = Aes.Create())
        using (var encryptor = aes.CreateEncryptor(EncryptionKey, EncryptionIV))
            return encryptor.TransformFinalBlock(data, 0, data.Length);
    }
    private static byte[] Decrypt(byte[] data)
    {
        using (var aes = Aes.Create())
        using (var decryptor = aes.CreateDecryptor(EncryptionKey, EncryptionIV))
            return decryptor.TransformFinalBlock(data, 0, data.Length);
    }
    private static byte[] Compress(byte[] data)
    {
        using (var compressed = new System.IO.MemoryStream())
        {
            // The GZipStream is disposed before ToArray so that it flushes its last block and
            // footer; reading inside its using would yield truncated data.
            using (var zip = new System.IO.Compression.GZipStream(compressed, System.IO.Compression.CompressionMode.Compress))
                zip.Write(data, 0, data.Length);
            return compressed.ToArray();
        }
    }
    private static byte[] Decompress(byte[] data)
    {
        using (var zip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(data), System.IO.Compression.CompressionMode.Decompress))
        using (var plain = new System.IO.MemoryStream())
        {
            zip.CopyTo(plain);
            return plain.ToArray();
        }
    }
}
