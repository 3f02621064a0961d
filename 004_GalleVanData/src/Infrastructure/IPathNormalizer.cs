namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Normalizes file system paths.
/// </summary>
public interface IPathNormalizer
{
    /// <summary>Returns a normalized path.</summary>
    string Normalize(string path);
}
