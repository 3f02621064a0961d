using System;

namespace GalleVan.Data.Slab
{
    /// <summary>
    /// Pure data class representing a slab property definition.
    /// No dependencies - can be used in any context.
    /// </summary>
    public class SlabPropertyDefinition
    {
        /// <summary>
        /// Only Name has a default; NumericUnits, NumericType and Hierarchy stay null unless set in
        /// the initializer.
        /// </summary>
        public Guid DefinitionId { get; init; }
        public string Name { get; init; } = string.Empty;
        public SlabPropertyType Type { get; init; }
        public bool IsInternal { get; init; }
        public bool IsReadOnly { get; init; }
        public bool IsCustom { get; init; }
        public bool IsComputed { get; init; }
        public bool IsBarcode { get; init; }
        public int Ordinal { get; init; }
        public string NumericUnits { get; init; }
        public string NumericType { get; init; }
        public string Hierarchy { get; init; }
    }
}
