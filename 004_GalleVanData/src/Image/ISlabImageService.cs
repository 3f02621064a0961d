/*
 * Declares asynchronous reads of one slab's stored files, keyed by its Guid: each image variant
 * and the trace XML come back as raw bytes, and metadata as a SlabImageMetadata.
 */
namespace GalleVan.Data.Image;

/// <summary>
/// Provides methods for reading slab-related image data.
/// </summary>
public interface ISlabImageService
{
    // --- Image Data Methods ---
    Task<byte[]> GetTrimmedJpgAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetTrimmedPngAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetPartialResJpgAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetPartialResPngAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetThumbnailAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetEnhancedImageAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetMarkupImageAsync(Guid slabId, CancellationToken ct = default);
    /// <summary>
    /// Trace XML is returned as bytes, like the images, not as parsed text.
    /// </summary>
    Task<byte[]> GetTraceXmlAsync(Guid slabId, CancellationToken ct = default);
    Task<byte[]> GetTrimmedJp2Async(Guid slabId, CancellationToken ct = default);
    /// <summary>
    /// The only member returning a structured object instead of a byte array.
    /// </summary>
    Task<SlabImageMetadata> GetImageMetadataAsync(Guid slabId, CancellationToken ct = default);
}
