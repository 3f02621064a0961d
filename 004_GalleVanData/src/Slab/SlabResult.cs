/*
 * SlabResult wraps a caller-supplied dictionary of property names to raw values and exposes typed
 * read-only properties over it. Each property is computed on every access by looking up one fixed
 * key, such as "Length$Actual" or "Job Type$InJob", and passing the value through Get or
 * GetRequired, which share the same null test and conversion rules. Nothing is cached, and the
 * dictionary is held by reference, so later changes made by the caller show through the properties
 * and AllProperties. Key matching follows whatever comparer the caller's dictionary was built
 * with.
 */
using System;
using System.Collections.Generic;

namespace GalleVan.Data.Slab
{
    /// <summary>
    /// Pure data class representing a slab result.
    /// Lightweight read-only data container with typed access to common properties.
    /// No dependencies - can be used in any context.
    /// </summary>
    public class SlabResult
    {
        /// <summary>
        /// This is the caller's own dictionary instance, not a copy.
        /// </summary>
        private readonly Dictionary<string, object> _properties;

        public SlabResult(Dictionary<string, object> properties)
        {
            // Rejecting null here means later lookups never hit a null dictionary; an empty
            // dictionary is accepted, but then every required property throws on access.
            _properties = properties ?? throw new ArgumentNullException(nameof(properties));
        }

        // Computed properties with type conversion

        // Core Identifiers
        public Guid SlabId => GetRequired<Guid>("SlabID");
        public string InventoryId => GetRequired<string>("InventoryID");
        public Guid? ParentSlabId => Get<Guid?>("ParentSlabUID");
        /// <summary>
        /// The stored value is first converted to int by GetRequired and then cast to the enum, so
        /// a boxed long 2 becomes int 2 and then SlabTemplate value 2.
        /// </summary>
        public SlabTemplate Template => (SlabTemplate)GetRequired<int>("Template");

        // Digital Imaging
        public Guid? CalibrationId => Get<Guid?>("CalibrationUID");
        public double? PixelScale => Get<double?>("PixelScale");
        public double? PartialResolutionPixelScale => Get<double?>("PartialResolutionPixelScale");
        public string CalibrationStatus => Get<string>("CalibrationStatus");

        // Dimensions
        public double? LengthActual => Get<double?>("Length$Actual");
        public double? WidthActual => Get<double?>("Width$Actual");
        public double? ThicknessActual => Get<double?>("Thickness$Actual");
        public double? AreaActual => Get<double?>("Area$Actual");
        public string LengthNominal => Get<string>("Length$Nominal");
        public string WidthNominal => Get<string>("Width$Nominal");
        public string ThicknessNominal => Get<string>("Thickness$Nominal");
        public double? AreaNominal => Get<double?>("Area$Nominal");

        // Usable Area
        public double? UsableX => Get<double?>("UsableX");
        public double? UsableY => Get<double?>("UsableY");
        public double? UsableA => Get<double?>("UsableA");
        public double? UsableB => Get<double?>("UsableB");
        public double? UsableC => Get<double?>("UsableC");
        public double? UsableD => Get<double?>("UsableD");
        public double? UsableRotation => Get<double?>("UsableRotation");
        public double? UsableArea => Get<double?>("Area$Usable");

        // Material Information
        public string Type => Get<string>("Type");
        public string Material => Get<string>("Material");
        public string Finish => Get<string>("Finish");
        public string Origin => Get<string>("Origin");
        public string Name => Get<string>("Name");
        public string Lot => Get<string>("Lot");
        public int? Brand => Get<int?>("Brand");

        // Location and Status
        public string Rack => Get<string>("Rack");
        public double? Position => Get<double?>("Position");
        public string Status => Get<string>("Status");
        public DateTime? CreationDate => Get<DateTime?>("CreationDate");
        /// <summary>
        /// Get&lt;bool&gt; returns false for a missing, null or DBNull value instead of throwing,
        /// which also applies to InJob and Enhanced.
        /// </summary>
        public bool Consignment => Get<bool>("Consignment");
        public bool InJob => Get<bool>("Job Type$InJob");
        public DateTime? HoldDate => Get<DateTime?>("Job Type$HoldDate");

        // Business Information
        public string Distributor => Get<string>("Distributor");
        public string Manufacturer => Get<string>("Manufacturer");
        public string Product => Get<string>("Product");
        public decimal? CostPerArea => Get<decimal?>("Cost/Area");
        public decimal? PricePerArea => Get<decimal?>("Price/Area");
        public decimal? PricePerSlab => Get<decimal?>("Price/Slab");
        public decimal? ShippingCost => Get<decimal?>("Shipping Cost");
        public decimal? LandedCost => Get<decimal?>("Landed Cost");
        public bool Enhanced => Get<bool>("Enhanced");
        public string Version => Get<string>("Version");

        // Additional Identifiers
        public long? AuthenticDigitalSlab => Get<long?>("AuthenticDigitalSlab");
        public string SourceId => Get<string>("SourceID");
        public string LastChangedBy => Get<string>("LastChangedBy");
        /// <summary>
        /// ValidFrom is required, so reading it throws if the key is absent or null.
        /// </summary>
        public DateTime ValidFrom => GetRequired<DateTime>("ValidFrom");

        /// <summary>
        /// Gets a property value with type conversion.
        /// </summary>
        public T Get<T>(string propertyName)
        {
            // A missing key, null and DBNull are all treated alike and give default(T): null for
            // reference and nullable types, and false or zero for plain value types.
            if (!_properties.TryGetValue(propertyName, out var value) || value == null || value is DBNull)
                return default(T);

            // Unwrapping Nullable lets Guid? compare against a boxed Guid; a boxed double read as
            // double? matches exactly and is unboxed without conversion.
            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value.GetType() == targetType)
                return (T)value;

            // Other types go through Convert.ChangeType, so a boxed int 3 read as long? becomes
            // 3L; any exception ChangeType raises reaches the caller unchanged.
            return (T)Convert.ChangeType(value, targetType);
        }

        /// <summary>
        /// Gets a required property value with type conversion. Throws if null.
        /// </summary>
        public T GetRequired<T>(string propertyName)
        {
            // The same absence test as Get, but a missing value throws InvalidOperationException
            // naming the key instead of returning a default.
            if (!_properties.TryGetValue(propertyName, out var value) || value == null || value is DBNull)
                throw new InvalidOperationException($"Required property '{propertyName}' is missing or null");

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // From here on, the conversion rules match Get exactly.
            if (value.GetType() == targetType)
                return (T)value;

            return (T)Convert.ChangeType(value, targetType);
        }

        /// <summary>
        /// Checks if a property exists.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            // Only key presence is checked, so a key mapped to null or DBNull still returns true
            // even though Get yields the default.
            return _properties.ContainsKey(propertyName);
        }

        /// <summary>
        /// Gets all properties as a read-only dictionary.
        /// </summary>
        public IReadOnlyDictionary<string, object> AllProperties => _properties;
    }
}
