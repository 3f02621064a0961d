namespace GalleVan.Data.Common;

/// <summary>
/// Database utility operations for the Gallevan system.
/// </summary>
public interface IGallevanDatabaseUtility
{
    /// <summary>Generates a new unique inventory identifier.</summary>
    Task<string> CreateInventoryIdAsync(CancellationToken ct = default);
}
