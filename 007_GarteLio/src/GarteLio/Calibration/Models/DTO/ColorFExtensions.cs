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
        return new ColorFDto { Red = color.Red, Green = color.Green, Blue = color.Blue };
    }

    /// <summary>
    /// The stored form has no alpha: the colour comes back opaque.
    /// </summary>
    public static SKColorF ToSKColorF(this ColorFDto dto)
    {
        return new SKColorF(dto.Red, dto.Green, dto.Blue);
    }
}
