namespace GalleVan.Data.Image;

/// <summary>
/// Which image files a slab's image directory holds, and when it last changed.
/// </summary>
public record SlabImageMetadata(
    Guid SlabId,
    bool HasTrimmedJpg,
    bool HasTrimmedPng,
    bool HasPartialResJpg,
    bool HasPartialResPng,
    bool HasThumbnail,
    bool HasEnhancedImage,
    bool HasMarkupImage,
    bool HasTraceXml,
    bool HasTrimmedJp2,
    DateTime? LastModified);
