using SkiaSharp;
using ProtoBuf;
using System.Security.Cryptography;
using System.Text.Json;
using PelleVio;
namespace GarteLio.Calibration.Models.DTO;

/// <summary>
/// Converts between SkiaSharp's SKColorF and ColorFDto, the form stored with calibration data.
/// </summary>
public static class ColorFExtensions
{
    public static ColorFDto ToDto(this SKColorF color)
    {
        return default;
    }

    public static SKColorF ToSKColorF(this ColorFDto dto)
    {
        return default;
    }
}
