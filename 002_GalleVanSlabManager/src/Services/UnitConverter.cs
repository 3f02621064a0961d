namespace GalleVan.SlabManager.Services;

/// <summary>
/// Client-only display formatting for numeric property values.
/// Converts from storage units (meters/m²) to display units (inches, feet, etc.)
/// based on NumericType and NumericUnits from PropertyDefinition.
/// All server communication and CSV operations use storage units — this class
/// should only be applied at the display layer.
/// </summary>
public static class UnitConverter
{
    // Default display units when NumericUnits = "System"
    private const string DefaultLinearUnit = "Inch";
    /// <summary>
    /// A "System" area column shows square feet while a "System" linear column shows inches.
    /// </summary>
    private const string DefaultAreaUnit = "Foot";

    // Columns whose values are stored in meters/m² that need conversion from storage → display.
    // Other numeric columns (Weight in kg, Count, Weight$Tare) are used as-is.
    private static readonly HashSet<string> _meterColumns = new(StringComparer.OrdinalIgnoreCase)
    {
        "Length$Actual", "Width$Actual",
        "Length$Nominal", "Width$Nominal",
        "Area$Actual", "Area$Nominal", "Area$Usable"
    };

    /// <summary>
    /// Returns true if this property has NumericType/NumericUnits that require unit conversion.
    /// </summary>
    public static bool NeedsConversion(string? numericType, string? numericUnits)
    {
        // Null or empty type or units means the value is shown and converted as stored, with no
        // suffix.
        if (string.IsNullOrEmpty(numericType) || string.IsNullOrEmpty(numericUnits))
            return false;
        // Unitless properties (like Count) don't need conversion
        if (numericUnits == "Unitless")
            return false;
        // Any other NumericType, even with units set, is passed through unchanged.
        return numericType is "Dimension" or "Linear" or "Area";
    }

    /// <summary>
    /// Resolves "System" to the actual default unit. Returns the resolved unit name.
    /// </summary>
    public static string ResolveUnit(string? numericType, string? numericUnits)
    {
        // Only the exact string "System" is resolved; a null unit falls back to inches, though
        // NeedsConversion has already excluded that case.
        if (numericUnits != "System")
            return numericUnits ?? DefaultLinearUnit;
        return numericType is "Area" ? DefaultAreaUnit : DefaultLinearUnit;
    }

    /// <summary>
    /// Format a storage-unit value for display: converts to display units and appends the unit suffix.
    /// If the column doesn't need conversion, returns the raw value formatted with N2.
    /// </summary>
    public static string Format(double storageValue, string columnName, string? numericType, string? numericUnits)
    {
        // Unconverted values always get two decimals and no suffix, whatever the column.
        if (!NeedsConversion(numericType, numericUnits))
            return storageValue.ToString("N2");

        var unit = ResolveUnit(numericType, numericUnits);
        var displayValue = ToDisplay(storageValue, columnName, numericType, numericUnits);
        // NeedsConversion returned true here, so numericType is non-null.
        var decimals = GetDecimalPlaces(numericType!, unit);
        var suffix = GetUnitSuffix(numericType!, unit);
        return displayValue.ToString($"N{decimals}") + suffix;
    }

    /// <summary>
    /// Convert a storage-unit value to display units (without suffix).
    /// </summary>
    public static double ToDisplay(double storageValue, string columnName, string? numericType, string? numericUnits)
    {
        if (!NeedsConversion(numericType, numericUnits))
            return storageValue;

        var unit = ResolveUnit(numericType, numericUnits);
        var isMeters = IsStoredInMeters(columnName, numericType);
        // The factor maps storage to display, so ToDisplay multiplies by it and ToStorage divides
        // by it; both use the same lookup, so a round trip returns the original up to rounding.
        var displayToStorageFactor = GetConversionFactor(numericType, unit, isMeters);
        return storageValue * displayToStorageFactor;
    }

    /// <summary>
    /// Convert a display-unit value back to storage units (for grid filter → API).
    /// </summary>
    public static double ToStorage(double displayValue, string columnName, string? numericType, string? numericUnits)
    {
        if (!NeedsConversion(numericType, numericUnits))
            return displayValue;

        var unit = ResolveUnit(numericType, numericUnits);
        var isMeters = IsStoredInMeters(columnName, numericType);
        var displayToStorageFactor = GetConversionFactor(numericType, unit, isMeters);
        // Every factor is non-zero, so the division never divides by zero.
        return displayValue / displayToStorageFactor;
    }

    /// <summary>
    /// Check if this column stores values in meters (true) or millimeters (false).
    /// </summary>
    private static bool IsStoredInMeters(string columnName, string? numericType)
    {
        // Membership depends on the column name alone; any Linear, Dimension or Area column not in
        // the set is treated as millimetres.
        return _meterColumns.Contains(columnName);
    }

    /// <summary>
    /// Get the multiplier to convert from storage units to the target display unit.
    /// Storage units are either meters/m² (for _meterColumns) or millimeters/mm² (for other Linear/Area columns).
    /// </summary>
    private static double GetConversionFactor(string? numericType, string unit, bool isMeters)
    {
        // Only "Area" takes the squared tables; "Dimension" and "Linear" share the linear ones.
        if (numericType == "Area")
        {
            // Area conversions are squared
            if (isMeters)
                return GetM2ToFactor(unit);
            else
                return GetMm2ToFactor(unit);
        }
        else
        {
            // Linear / Dimension conversions are linear
            if (isMeters)
                return GetMeterToFactor(unit);
            else
                return GetMmToFactor(unit);
        }
    }

    /// <summary>
    /// An unknown unit name gives a factor of 1, so the stored value is shown unchanged and,
    /// through GetUnitSuffix, with no suffix.
    /// </summary>
    private static double GetMeterToFactor(string units) => units switch
    {
        "Inch" => 39.3700787,    // 1 m = 39.3700787 in
        "Foot" => 3.2808399,     // 1 m = 3.2808399 ft
        "Millimeter" => 1000.0,  // 1 m = 1000 mm
        "Centimeter" => 100.0,   // 1 m = 100 cm
        "Meter" => 1.0,
        _ => 1.0
    };

    /// <summary>
    /// These are the metre factors divided by 1000, e.g. 1 mm = 39.3700787 / 1000 ≈ 0.0393701 in.
    /// </summary>
    private static double GetMmToFactor(string units) => units switch
    {
        "Inch" => 0.03937007874015748,   // 1 mm = 0.0393700787 in
        "Foot" => 0.0032808398950131233,   // 1 mm = 0.0032808399 ft
        "Millimeter" => 1.0,
        "Centimeter" => 0.1,      // 1 mm = 0.1 cm
        "Meter" => 0.001,         // 1 mm = 0.001 m
        _ => 1.0
    };

    /// <summary>
    /// These are the squares of the metre factors, e.g. 1 m² = 39.3700787² ≈ 1550.0031 in².
    /// </summary>
    private static double GetM2ToFactor(string units) => units switch
    {
        "Inch" => 1550.0031,      // 1 m² = 1550.0031 in²
        "Foot" => 10.7639104,     // 1 m² = 10.7639104 ft²
        "Millimeter" => 1_000_000.0, // 1 m² = 1,000,000 mm²
        "Centimeter" => 10_000.0, // 1 m² = 10,000 cm²
        "Meter" => 1.0,
        _ => 1.0
    };

    /// <summary>
    /// These are the m² factors divided by 1,000,000, e.g. 10.7639104 / 1e6 ≈ 1.0764e-05 ft².
    /// </summary>
    private static double GetMm2ToFactor(string units) => units switch
    {
        "Inch" => 0.0015500031000062,    // 1 mm² = 0.0015500031 in²
        "Foot" => 1.0763910416709723e-05, // 1 mm² = 0.0000107639 ft²
        "Millimeter" => 1.0,
        "Centimeter" => 0.01,   // 1 mm² = 0.01 cm²
        "Meter" => 0.000001, // 1 mm² = 0.000001 m²
        _ => 1.0
    };

    /// <summary>
    /// Get the number of decimal places to display for a given unit type.
    /// </summary>
    public static int GetDecimalPlaces(string numericType, string unit) => unit switch
    {
        "Inch" => numericType == "Area" ? 2 : 3,
        "Foot" => numericType == "Area" ? 2 : 2,
        "Millimeter" => numericType == "Area" ? 0 : 1,
        "Centimeter" => numericType == "Area" ? 1 : 2,
        "Meter" => numericType == "Area" ? 4 : 3,
        _ => 2
    };

    /// <summary>
    /// Get the display suffix for a unit (e.g. " in", " ft²", etc.).
    /// </summary>
    private static string GetUnitSuffix(string numericType, string unit)
    {
        bool isArea = numericType == "Area";
        return unit switch
        {
            "Inch" => isArea ? " in²" : " in",
            "Foot" => isArea ? " ft²" : " ft",
            "Millimeter" => isArea ? " mm²" : " mm",
            "Centimeter" => isArea ? " cm²" : " cm",
            "Meter" => isArea ? " m²" : " m",
            _ => ""
        };
    }
}
