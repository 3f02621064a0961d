namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Default path normalizer: returns the path unchanged.
/// </summary>
public class PassthroughPathNormalizer : IPathNormalizer
{
    public static PassthroughPathNormalizer Instance { get; } = new();

    public string Normalize(string path) => path;
}
