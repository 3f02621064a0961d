namespace GalleVan.Data.Slab;

/// <summary>
/// Bit-flag property type mask, so multiple type checks can be done in a single operation.
/// </summary>
[Flags]
public enum SlabPropertyType
{
    Unknown      = 0,
    /// <summary>
    /// Each member is a single bit, so several types can be tested in one mask, for example Choice
    /// | Hierarchy gives 4 | 256 = 260.
    /// </summary>
    TextBlob     = 1 << 0,
    Text32       = 1 << 1,
    Choice       = 1 << 2,
    Numeric      = 1 << 3,
    Date         = 1 << 4,
    Label        = 1 << 5,
    /// <summary>
    /// Takes bit 6, value 64.
    /// </summary>
    L            = 1 << 6,
    Boolean      = 1 << 7,
    Hierarchy    = 1 << 8,
    Currency     = 1 << 9,
}

public enum SlabTemplate
{
    Normal = 0,
    TemplateSource = 1,
    /// <summary>
    /// Values 1 and 3 share bit 0, so these members are not flags and must be compared for
    /// equality.
    /// </summary>
    Templated = 3,
    UnknownScan = 4,
}

public enum FilterLogic
{
    And = 0,
    Or = 1,
}

public enum FilterOperator
{
    Equals = 0,
    NotEquals = 1,
    Contains = 2,
    StartsWith = 3,
    EndsWith = 4,
    GreaterThan = 5,
    GreaterThanOrEqual = 6,
    LessThan = 7,
    LessThanOrEqual = 8,
    Between = 9,
    In = 10,
    IsNull = 11,
    IsNotNull = 12,
}
