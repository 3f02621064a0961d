namespace GalleVan.SlabManager.Models;

/// <summary>
/// Metadata describing which image types are available for a slab.
/// </summary>
public record SlabImageMetadataDto(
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
    DateTime? LastModified)
{
    /// <summary>
    /// Only trimmed JPG, trimmed JP2, partial-res JPG and thumbnail count here; a slab with only
    /// PNG, enhanced, markup or trace files reports false.
    /// </summary>
    public bool HasAnyImage => HasTrimmedJpg || HasTrimmedJp2 || HasPartialResJpg || HasThumbnail;
}
