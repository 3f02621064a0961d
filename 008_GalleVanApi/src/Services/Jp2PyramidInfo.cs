namespace GalleVan.Api.Services;

/// <summary>
/// Layout of a JP2 tile pyramid: full-resolution size, tile edge in pixels, and one entry per
/// decomposition level (level 0 = full resolution).
/// </summary>
public record Jp2PyramidInfo(
    int Width,
    int Height,
    int TileSize,
    IReadOnlyList<Jp2LevelInfo> Levels);
