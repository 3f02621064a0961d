using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalleVan.Data.Entities;

/// <summary>
/// Controls which Slabtribute columns are visible within a named view.
/// </summary>
[Table("SlabtributeViewVisibility")]
public class SlabtributeViewVisibility
{
    /// <summary>The view's internal name (e.g. "Inventory", "Processing").</summary>
    [Column("ViewVisible", Order = 1), MaxLength(64)]
    public string ViewName { get; set; } = string.Empty;

    /// <summary>Foreign key to SlabtributeDefinition.DefinitionId.</summary>
    [Column("SlabtributeDefinitionUID", Order = 0)]
    public Guid SlabtributeDefinitionUid { get; set; }

    /// <summary>Display ordering within the view.</summary>
    [Column("Ordinal")]
    public int Ordinal { get; set; }

    /// <summary>Query text associated with this visibility entry.</summary>
    [Column("Query")]
    public string? Query { get; set; }

    /// <summary>Navigation to the parent column definition.</summary>
    [ForeignKey(nameof(SlabtributeDefinitionUid))]
    public SlabtributeDefinition? Definition { get; set; }
}
