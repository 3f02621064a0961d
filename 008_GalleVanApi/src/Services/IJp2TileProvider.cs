namespace GalleVan.Api.Services;

/// <summary>
/// Provides JPEG 2000 slab imagery as a JPEG tile pyramid over the same HTTP path scheme as OpenSeadragon
/// (e.g. image.dzi and image_files/{level}/{col}_{row}.jpg under /api/slab-images/{slabId}/jp2-pyramid).
/// </summary>
public interface IJp2TileProvider
{
    /// <summary>
    /// Returns the pyramid layout that backs the image.dzi descriptor, which clients need before
    /// they request tiles.
    /// </summary>
    Task<Jp2PyramidInfo> GetPyramidInfoAsync(Guid slabId, CancellationToken ct = default);

    /// <param name="level">Pyramid level.</param>
    /// <param name="col">Column index (0-based).</param>
    /// <param name="row">Row index (0-based).</param>
    Task<byte[]> GetTileAsync(Guid slabId, int level, int col, int row, CancellationToken ct = default);
}
