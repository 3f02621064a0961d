namespace GalleVan.Data.Slab;

/// <summary>
/// A single filter condition on a column.
/// </summary>
public record FilterClause(
    string Column,
    FilterOperator Operator,
    object? Value,
    object? ValueTo = null);

/// <summary>
/// A composite filter supporting AND/OR grouping of clauses and nested filters.
/// </summary>
public record CompositeFilter
{
    /// <summary>
    /// How child clauses are combined: And or Or.
    /// </summary>
    public FilterLogic Logic { get; init; } = FilterLogic.And;

    /// <summary>
    /// Leaf filter clauses combined by <see cref="Logic"/>.
    /// </summary>
    public IReadOnlyList<FilterClause>? Clauses { get; init; }

    /// <summary>
    /// Nested <see cref="CompositeFilter"/> groups combined by <see cref="Logic"/>.
    /// </summary>
    public IReadOnlyList<CompositeFilter>? Children { get; init; }

    /// <summary>
    /// Returns true when this filter has no conditions (matches everything).
    /// </summary>
    public bool IsEmpty =>
        (Clauses is null || Clauses.Count == 0) &&
        (Children is null || Children.Count == 0);

    /// <summary>
    /// Creates a filter that matches rows where <paramref name="column"/> equals <paramref name="value"/>.
    /// </summary>
    public static CompositeFilter Equals(string column, object value) => new()
    {
        Clauses = [new FilterClause(column, FilterOperator.Equals, value)]
    };

    /// <summary>
    /// Creates a filter that matches rows where <paramref name="column"/> contains <paramref name="value"/>.
    /// </summary>
    public static CompositeFilter Contains(string column, string value) => new()
    {
        Clauses = [new FilterClause(column, FilterOperator.Contains, value)]
    };

    /// <summary>
    /// Creates an OR filter that matches rows where any of the specified columns contains the given text.
    /// </summary>
    public static CompositeFilter SearchAcross(string searchText, params string[] columns) => new()
    {
        Logic = FilterLogic.Or,
        Clauses = columns.Select(c => new FilterClause(c, FilterOperator.Contains, searchText)).ToList()
    };
}

/// <summary>
/// Describes a sort column and direction.
/// </summary>
public record SortDescriptor(string Column, bool Descending = false);
