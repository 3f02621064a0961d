namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Implemented by services that require a specific minimum DB schema version.
/// </summary>
public interface IVersionedService
{
    /// <summary>Minimum major DB schema version this service requires.</summary>
    int RequiredDbVersion { get; }

    /// <summary>Minimum minor DB schema version this service requires.</summary>
    int RequiredDbMinorVersion { get; }
}
