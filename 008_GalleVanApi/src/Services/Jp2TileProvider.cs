using GalleVan.Data.Image;
using Sdcb.SimdCodecs.Abstractions;
using Sdcb.SimdCodecs.Jpeg2000;
using Sdcb.SimdCodecs.Png;

namespace GalleVan.Api.Services;

/// <summary>
/// Serves a slab's Image.jp2 as a tile pyramid: each decomposition level halves the size, and a
/// tile is decoded at that level's resolution and returned as PNG.
/// </summary>
public class Jp2TileProvider : IJp2TileProvider
{
    /// <summary>Tile edge in pixels at every level.</summary>
    public const int TileSize = 256;

    private readonly ISlabImageStorage _storage;

    public Jp2TileProvider(ISlabImageStorage storage)
    {
        _storage = storage;
    }

    public async Task<Jp2PyramidInfo?> GetPyramidInfoAsync(Guid slabId, CancellationToken ct = default)
    {
        var data = await _storage.ReadFileAsync(slabId, SlabImageNames.TrimmedJp2, ct);
        if (data == null)
            return null;

        var info = Jpeg2000Decoder.ReadInfo(data);
        var levels = new List<Jp2LevelInfo>();
        for (var level = 0; level <= info.DecompositionLevels; level++)
        {
            var (width, height) = LevelSize(info, level);
            levels.Add(new Jp2LevelInfo(level, width, height,
                (width + TileSize - 1) / TileSize, (height + TileSize - 1) / TileSize));
        }

        return new Jp2PyramidInfo(info.Width, info.Height, TileSize, levels);
    }

    public async Task<byte[]?> GetTileAsync(Guid slabId, int level, int col, int row, CancellationToken ct = default)
    {
        var data = await _storage.ReadFileAsync(slabId, SlabImageNames.TrimmedJp2, ct);
        if (data == null)
            return null;

        var info = Jpeg2000Decoder.ReadInfo(data);
        if (level < 0 || level > info.DecompositionLevels || col < 0 || row < 0)
            return null;

        var (width, height) = LevelSize(info, level);
        var x = col * TileSize;
        var y = row * TileSize;
        if (x >= width || y >= height)
            return null;

        var options = new DecodeOptions
        {
            ScaleDenominator = 1 << level,
            Region = new PixelRect(x, y, Math.Min(TileSize, width - x), Math.Min(TileSize, height - y))
        };
        using var tile = Jpeg2000ImageDecoder.Decode(data, options, ct);
        return PngWriter.Encode(tile.ToRgba8(), tile.Width, tile.Height);
    }

    /// <summary>The size the decoder gives at this level: each level halves each side, rounding up.</summary>
    private static (int Width, int Height) LevelSize(Jpeg2000Info info, int level)
        => new DecodeOptions { ScaleDenominator = 1 << level }.GetScaledSize(info.Width, info.Height);
}
