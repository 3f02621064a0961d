using GalleVan.Data.Image;

namespace GalleVan.Api.Services;

/// <summary>
/// Reads slab image variants from storage by their well-known file names; a missing file gives null.
/// </summary>
public class SlabImageService : ISlabImageService
{
    private readonly ISlabImageStorage _storage;

    public SlabImageService(ISlabImageStorage storage)
    {
        _storage = storage;
    }

    public Task<byte[]> GetTrimmedJpgAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.TrimmedJpg, ct);

    public Task<byte[]> GetTrimmedPngAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.TrimmedPng, ct);

    public Task<byte[]> GetPartialResJpgAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.PartialResJpg, ct);

    public Task<byte[]> GetPartialResPngAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.PartialResPng, ct);

    public Task<byte[]> GetThumbnailAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.Thumbnail, ct);

    public Task<byte[]> GetEnhancedImageAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.EnhancedJpg, ct);

    public Task<byte[]> GetMarkupImageAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.Markup, ct);

    public Task<byte[]> GetTraceXmlAsync(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.TraceXml, ct);

    public Task<byte[]> GetTrimmedJp2Async(Guid slabId, CancellationToken ct = default)
        => _storage.ReadFileAsync(slabId, SlabImageNames.TrimmedJp2, ct);

    public async Task<SlabImageMetadata> GetImageMetadataAsync(Guid slabId, CancellationToken ct = default)
    {
        return new SlabImageMetadata(
            slabId,
            await _storage.FileExistsAsync(slabId, SlabImageNames.TrimmedJpg, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.TrimmedPng, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.PartialResJpg, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.PartialResPng, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.Thumbnail, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.EnhancedJpg, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.Markup, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.TraceXml, ct),
            await _storage.FileExistsAsync(slabId, SlabImageNames.TrimmedJp2, ct),
            await _storage.GetLastModifiedAsync(slabId, ct));
    }
}
