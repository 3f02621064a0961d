namespace GalleVan.Data.Common;

/// <summary>
/// Result of a paginated query, including pagination metadata.
/// </summary>
public record PagedResult<T>(
    IReadOnlyList<T> Data,
    int Total);
