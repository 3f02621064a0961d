using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalleVan.Data.Entities;

/// <summary>
/// Per-user key-value preference store.
/// One row per (Username, Property) pair.
/// </summary>
[Table("UserData", Schema = "dbo")]
public class UserData
{
    [Key, Column("UserDataID")]
    public Guid UserDataId { get; set; }

    [Required, MaxLength(64)]
    public string Username { get; set; } = string.Empty;

    /// <summary>
    /// Property is limited to 30 characters, so longer preference keys must be shortened before
    /// storage.
    /// </summary>
    [Required, MaxLength(30)]
    public string Property { get; set; } = string.Empty;

    /// <summary>
    /// Null is allowed, so a stored row may carry no value.
    /// </summary>
    public string? Value { get; set; }
}
