/*
 * Declares string-keyed preference reads and writes; no method takes a username.
 */
namespace GalleVan.Data.UserPreferences;

/// <summary>
/// Per-user key-value preference store.
/// </summary>
public interface IUserPreferencesService
{
    /// <summary>
    /// Nullable return allows an absent key to yield null.
    /// </summary>
    Task<string?> GetAsync(string key, CancellationToken ct = default);
    Task SetAsync(string key, string value, CancellationToken ct = default);
    Task DeleteAsync(string key, CancellationToken ct = default);
    Task<Dictionary<string, string>> GetAllAsync(CancellationToken ct = default);
}
