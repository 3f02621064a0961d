namespace GalleVan.Data.Slab;

/// <summary>
/// A standard POCO to hold property-value pairs, item attributions to be written to the database, ex 
/// { ["EnglishTitle"]: "Example Title", ["FormulaStyle"]: "Standard" }.
/// </summary>
public record SlabWriteRequest
{
    /// <summary>
    /// Well known slab property-value pairs. In lieu of using JSON property serialization and deserialization, because not all
    /// properties are known at compile time, each slab property is stored in a dictionary.
    /// </summary>
    public required Dictionary<string, object?> Properties { get; init; }

    /// <summary>
    /// Creates a new slab write request for insertion with the specified InventoryID.
    /// </summary>
    /// <example>
    /// To create a new slab, one would need to
    /// <code>
    /// var request = SlabWriteRequest.ForCreate("INV-0001");
    /// </code>
    /// </example>
    public static SlabWriteRequest ForCreate(string inventoryId) => new()
    {
        Properties = new Dictionary<string, object?>
        {
            ["InventoryID"] = inventoryId
        }
    };

    /// <summary>
    /// Creates a slab write request for a single property modification.
    /// </summary>
    /// <example>
    /// To change the EnglishTitle attribution, one would need to
    /// <code>
    /// var request = SlabWriteRequest.ForProperty("EnglishTitle", "Example Title");
    /// </code>
    /// </example>
    public static SlabWriteRequest ForProperty(string propertyName, object? value) => new()
    {
        Properties = new Dictionary<string, object?> { [propertyName] = value }
    };
}
