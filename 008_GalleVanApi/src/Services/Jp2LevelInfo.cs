namespace GalleVan.Api.Services;

/// <summary>
/// Metadata about a single JP2 decomposition level.
/// </summary>
/// <param name="DecompositionLevel">0-indexed level number (0 = highest resolution).</param>
/// <param name="Width">Width in pixels at this level.</param>
/// <param name="Height">Height in pixels at this level.</param>
/// <param name="TileColumns">Number of tile columns at this level.</param>
/// <param name="TileRows">Number of tile rows at this level.</param>
public record Jp2LevelInfo(
    int DecompositionLevel,
    int Width,
    int Height,
    int TileColumns,
    int TileRows);
