using GalleVan.Data.Slab;

namespace GalleVan.Api.Models;

/// <summary>
/// Request DTO for querying slab metadata.
/// </summary>
public record SlabQueryRequest
{
    /// <summary>
    /// Gets the filter criteria for the query.
    /// </summary>
    public CompositeFilter? Filter { get; init; }

    /// <summary>
    /// Gets the fields to sort by.
    /// </summary>
    public List<SortDescriptor>? SortBy { get; init; } = [];

    /// <summary>
    /// Gets the number of records to skip.
    /// </summary>
    public int Skip { get; init; }

    /// <summary>
    /// Gets the maximum number of records to return.
    /// </summary>
    public int Take { get; init; } = 50;

    /// <summary>
    /// Gets the ranking terms.
    /// </summary>
    public List<string>? RankingTerms { get; init; } = [];

    /// <summary>
    /// Gets the ranking fields.
    /// </summary>
    public List<string>? RankingFields { get; init; } = [];
}

/// <summary>
/// Response DTO for a slab metadata query.
/// </summary>
public record SlabQueryResponse
{
    /// <summary>
    /// Gets the slab metadata records.
    /// </summary>
    public required IReadOnlyList<Dictionary<string, object?>> Data { get; init; }

    /// <summary>
    /// Gets the total count of matching records (before pagination).
    /// </summary>
    public int Total { get; init; }
}
