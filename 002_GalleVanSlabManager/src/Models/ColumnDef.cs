namespace GalleVan.SlabManager.Models;

/// <summary>
/// Column definition for the master grid
/// </summary>
public record ColumnDef
{
    /// <summary>
    /// Empty defaults keep the type-name checks in IsChoice and the switches free of null cases.
    /// </summary>
    public string Name { get; init; } = "";
    public string DisplayTitle { get; init; } = "";
    public string Type { get; init; } = "";
    public string Width { get; init; } = "150px";
    public bool IsComputed { get; init; }
    public bool IsReadOnly { get; init; }

    /// <summary>
    /// PropertyDefinition ID
    /// </summary>
    public Guid DefinitionId { get; init; }

    /// <summary>
    /// Hierarchy/Category name (for grouping in Settings)
    /// </summary>
    public string? Hierarchy { get; init; }

    /// <summary>
    /// The .NET type for this column's data (for binding)
    /// </summary>
    public Type FieldType { get; init; } = typeof(string);

    /// <summary>
    /// For numeric/currency columns, the MeasurementType (or null for plain decimal)
    /// </summary>
    public string? NumericType { get; init; }

    /// <summary>
    /// UoM ID for numeric columns (e.g., "ft", "mm")
    /// </summary>
    public string? NumericUnits { get; init; }

    /// <summary>
    /// Whether this numeric column has units that need conversion
    /// </summary>
    public bool HasUnits => Services.UnitConverter.NeedsConversion(NumericType, NumericUnits);

    /// <summary>
    /// Whether this is a choice/hierarchy column with enum options
    /// </summary>
    public bool IsChoice => Type is "Choice" or "Hierarchy";

    /// <summary>
    /// Computed columns and read-only columns both prevent editing
    /// </summary>
    public bool IsEditable => !IsComputed && !IsReadOnly;

    /// <summary>
    /// Title and width are derived here from the type and stored name, so a title like "Slab$Width"
    /// displays as "Slab Width" while Name keeps the dollar sign for data lookup.
    /// </summary>
    public static ColumnDef FromDefinition(PropertyDefinitionDto p) => new()
    {
        Name = p.Name,
        DisplayTitle = FormatColumnTitle(p.Name),
        Type = p.Type,
        Width = GetColumnWidth(p.Type),
        IsComputed = p.IsComputed,
        IsReadOnly = p.IsReadOnly,
        FieldType = MapFieldType(p.Type),
        NumericType = p.NumericType,
        NumericUnits = p.NumericUnits,
        DefinitionId = p.DefinitionId,
        Hierarchy = p.Hierarchy
    };

    /// <summary>
    /// Replace $ with space for display
    /// </summary>
    public static string FormatColumnTitle(string name) => name.Replace("$", " ");

    /// <summary>
    /// Type names match case-sensitively; an unknown or differently cased type falls back to 150px,
    /// the same as the property default.
    /// </summary>
    private static string GetColumnWidth(string type) => type switch
    {
        "Boolean" => "80px",
        "Date" => "140px",
        "Currency" => "120px",
        "Numeric" => "120px",
        _ => "150px"
    };

    /// <summary>
    /// Nullable types let a cell bind to a missing value; numeric and currency both map to decimal?
    /// so money keeps exact decimal precision. Any unlisted type, including Choice and Hierarchy,
    /// binds as string.
    /// </summary>
    private static Type MapFieldType(string type) => type switch
    {
        "Numeric" => typeof(decimal?),
        "Currency" => typeof(decimal?),
        "Boolean" => typeof(bool?),
        "Date" => typeof(DateTime?),
        _ => typeof(string)
    };
}
