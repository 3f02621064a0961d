namespace GalleVan.SlabManager.Models;

/// <summary>
/// A single filter clause (e.g., Grader == "PSA").
/// </summary>
public record FilterClauseDto(string Column, string Operator, object? Value, object? ValueTo = null);

/// <summary>
/// Composite filter combining clauses with AND/OR logic.
/// </summary>
public record CompositeFilterDto
{
    /// <summary>
    /// Any other string is passed through unchecked; clauses and children at this level combine
    /// under this one logic.
    /// </summary>
    public string Logic { get; init; } = "And"; // "And" or "Or"
    public List<FilterClauseDto>? Clauses { get; init; }
    /// <summary>
    /// Children nest recursively, so a filter forms a tree; null and empty lists both mean nothing
    /// at that level.
    /// </summary>
    public List<CompositeFilterDto>? Children { get; init; }
}

/// <summary>
/// Sort descriptor for a column.
/// </summary>
public record SortDescriptorDto(string Column, bool Descending = false);

/// <summary>
/// Request DTO for complex slab filter queries from the manager service.
/// </summary>
public record SlabQueryRequestDto
{
    public CompositeFilterDto? Filter { get; init; }
    public List<SortDescriptorDto>? SortBy { get; init; }
    public int Skip { get; init; } = 0;
    /// <summary>
    /// Defaults page from the first row, 50 rows at a time.
    /// </summary>
    public int Take { get; init; } = 50;

    // Ranking support for fuzzy search
    public List<string>? RankingTerms { get; init; }
    public List<string>? RankingFields { get; init; }
}

/// <summary>
/// Response DTO wrapping slab data with total count.
/// </summary>
public record SlabQueryResponseDto
{
    /// <summary>
    /// Each row maps a column name to its value, never null at the list level.
    /// </summary>
    public List<Dictionary<string, object>> Data { get; init; } = new();
    public int Total { get; init; }
}
