/*
 * Maps one row of the SlabtributeDefinitions table, keyed by DefinitionID, onto the settings for
 * one slab property column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalleVan.Data.Entities;

/// <summary>
/// A Slabtribute definition — the Excel-like column definition for Slab properties.
/// </summary>
[Table("SlabtributeDefinitions")]
public class SlabtributeDefinition
{
    [Key, Column("DefinitionID")]
    public Guid DefinitionId { get; set; }

    [MaxLength(64)]
    public string? Name { get; set; }

    /// <summary>
    /// Required and capped at 20 characters; it starts as an empty string, not null, until
    /// assigned.
    /// </summary>
    [Required, MaxLength(20)]
    public string Type { get; set; } = string.Empty;

    public bool Internal { get; set; }
    public bool ReadOnly { get; set; }
    public bool Custom { get; set; }
    /// <summary>
    /// A short here, while SlabtributeChoice.Ordinal is a nullable int.
    /// </summary>
    public short Ordinal { get; set; }

    [MaxLength(16)]
    public string? NumericUnits { get; set; }

    [MaxLength(16)]
    public string? NumericType { get; set; }

    public bool Barcode { get; set; }
    public string? Hierarchy { get; set; }
    public string? Computed { get; set; }
}
