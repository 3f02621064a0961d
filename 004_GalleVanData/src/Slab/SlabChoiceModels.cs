namespace GalleVan.Data.Slab;

/// <summary>
/// Represents a single selectable option at a SlabChoice level.
/// </summary>
public record SlabChoiceOption(
    Guid ChoiceId,
    string Value,
    Guid? ParentChoiceId,
    int Ordinal,
    string? DisplayValue = null)
{
    /// <summary>
    /// The display text for the option, falling back to <see cref="Value"/> when not set.
    /// </summary>
    public string Display => DisplayValue ?? Value;
}

/// <summary>
/// Represents a single level within a slab choice path.
/// </summary>
public record SlabChoiceLevel(
    Guid ChoiceId,
    string Value,
    int Level,
    int Ordinal);

/// <summary>
/// Represents the full path of choices for a slab, ordered by level.
/// Each slot holds the selected value at that level.
/// </summary>
public record SlabChoicePath(
    Guid DefinitionId,
    IReadOnlyList<SlabChoiceLevel> Levels)
{
    /// <summary>
    /// Gets the selected value at the specified level, or <c>null</c> if the level is out of range.
    /// </summary>
    /// <param name="level">Zero-based level index.</param>
    public string? GetValueAtLevel(int level) =>
        level >= 0 && level < Levels.Count ? Levels[level].Value : null;

    /// <summary>
    /// Gets the choice ID at the specified level, or <c>null</c> if the level is out of range.
    /// </summary>
    /// <param name="level">Zero-based level index.</param>
    public Guid? GetChoiceIdAtLevel(int level) =>
        level >= 0 && level < Levels.Count ? Levels[level].ChoiceId : null;

    /// <summary>
    /// Gets the ordinal at the specified level, or <c>0</c> if the level is out of range.
    /// </summary>
    /// <param name="level">Zero-based level index.</param>
    public int GetOrdinalAtLevel(int level) =>
        level >= 0 && level < Levels.Count ? Levels[level].Ordinal : 0;

    /// <summary>
    /// Returns <c>true</c> if the value at the specified level contains the given filter text (case-insensitive).
    /// Returns <c>true</c> when <paramref name="filterText"/> is empty.
    /// </summary>
    /// <param name="level">Zero-based level index.</param>
    /// <param name="filterText">Text to match against the level value.</param>
    public bool MatchesAtLevel(int level, string filterText)
    {
        // Empty filter text matches every path, even when the level is out of range.
        if (string.IsNullOrEmpty(filterText))
            return true;

        // An out-of-range level gives null, which never matches non-empty text.
        var value = GetValueAtLevel(level);
        // Comparison ignores case ordinally, so "bay" matches "Bayside" with no culture rules.
        return value?.Contains(filterText, StringComparison.OrdinalIgnoreCase) == true;
    }
}
