using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalleVan.Data.Entities;

/// <summary>
/// A single allowable choice belonging to a Slabtribute definition.
/// Part of a hierarchical tree via ParentChoiceId (e.g. Colour → Grey → Grey Green).
/// </summary>
[Table("SlabtributeChoices")]
public class SlabtributeChoice
{
    /// <summary>
    /// The property name differs from the column name, so raw SQL and views must use
    /// SlabtributeChoiceID.
    /// </summary>
    [Key, Column("SlabtributeChoiceID")]
    public Guid ChoiceId { get; set; }

    [Column("SlabtributeDefinitionUID")]
    public Guid DefinitionId { get; set; }

    public int? Ordinal { get; set; }

    [MaxLength(64)]
    public string? Choice { get; set; }

    /// <summary>
    /// Null marks a top-level choice; otherwise it names the parent choice in the same tree.
    /// </summary>
    [Column("ParentChoiceUID")]
    public Guid? ParentChoiceId { get; set; }
}
