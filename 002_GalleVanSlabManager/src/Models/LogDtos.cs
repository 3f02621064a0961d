/*
 * Immutable records that carry property definitions and their choice options; each option points
 * to its parent through ParentChoiceId, and a ChoicePathDto holds one definition's choices as a
 * list of levels.
 */
namespace GalleVan.SlabManager.Models;

public record PropertyDefinitionDto
{
    public Guid DefinitionId { get; init; }
    public string Name { get; init; } = "";
    public string Type { get; init; } = "";
    public int Ordinal { get; init; }
    public string? NumericType { get; init; }
    public string? NumericUnits { get; init; }
    public string? Hierarchy { get; init; }
    public bool IsComputed { get; init; }
    public bool IsInternal { get; init; }
    public bool IsReadOnly { get; init; }
}

public record ChoiceOptionDto(
    Guid ChoiceId,
    string Value,
    Guid? ParentChoiceId,
    int Ordinal,
    string? DisplayValue = null)
{
    /// <summary>
    /// Only a null DisplayValue falls back to Value; an empty DisplayValue is shown as empty.
    /// </summary>
    public string Display => DisplayValue ?? Value;
}

public record ChoiceLevelDto(
    Guid ChoiceId,
    string Value,
    int Level,
    int Ordinal);

public record ChoicePathDto(
    Guid DefinitionId,
    List<ChoiceLevelDto> Levels);
