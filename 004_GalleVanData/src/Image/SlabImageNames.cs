namespace GalleVan.Data.Image;

/// <summary>
/// Well-known image file names within a slab's image directory.
/// </summary>
public static class SlabImageNames
{
    /// <summary>Trimmed image bytes as JPG.</summary>
    public const string TrimmedJpg = "Image.jpg";
    /// <summary>Trimmed image bytes as PNG.</summary>
    public const string TrimmedPng = "Image.png";
    /// <summary>Partial-resolution JPG.</summary>
    public const string PartialResJpg = "partialRes.jpg";
    /// <summary>Partial-resolution PNG.</summary>
    public const string PartialResPng = "partialRes.png";
    /// <summary>PNG thumbnail.</summary>
    public const string Thumbnail = "thumbnail.png";
    /// <summary>Enhanced JPG variant.</summary>
    public const string EnhancedJpg = "Enhanced.jpg";
    /// <summary>Markup PNG.</summary>
    public const string Markup = "Markup.png";
    /// <summary>Edge trace XML.</summary>
    public const string TraceXml = "trace.xml";
    /// <summary>Unusable area XML.</summary>
    public const string UnusableAreasXml = "traceExtraAreas.xml";
    /// <summary>JPEG2000 variant.</summary>
    public const string TrimmedJp2 = "Image.jp2";
}
