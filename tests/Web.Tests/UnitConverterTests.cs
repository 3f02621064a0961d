using System.Globalization;
using GalleVan.SlabManager.Services;
using Xunit;

namespace Web.Tests;

public class UnitConverterTests
{
    public UnitConverterTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public void Converts_storage_units_to_display_units_and_back()
    {
        // Named columns are stored in metres, others in millimetres; System shows inches, and square feet for areas.
        Assert.Equal("39.370 in", UnitConverter.Format(1.0, "Length$Actual", "Linear", "System"));
        Assert.Equal("10.76 ft²", UnitConverter.Format(1.0, "Area$Actual", "Area", "System"));
        Assert.Equal("10.76 ft²", UnitConverter.Format(1_000_000, "Face", "Area", "System"));
        Assert.Equal("1,000.0 mm", UnitConverter.Format(1000, "Thickness", "Linear", "Millimeter"));
        Assert.Equal(3.0, UnitConverter.ToDisplay(0.9144, "Width$Nominal", "Dimension", "Foot"), 6);
        Assert.Equal(0.9144, UnitConverter.ToStorage(36, "Width$Nominal", "Dimension", "Inch"), 6);
        Assert.Equal(25.4, UnitConverter.ToStorage(2.54, "Thickness", "Linear", "Centimeter"), 6);
    }

    [Fact]
    public void Leaves_unitless_other_and_unknown_units_as_stored()
    {
        Assert.Equal("12.50", UnitConverter.Format(12.5, "Weight", null, null));
        Assert.Equal("12.50", UnitConverter.Format(12.5, "Count", "Linear", "Unitless"));
        Assert.Equal(7.0, UnitConverter.ToStorage(7, "Length$Actual", "Weight", "Inch"));
        Assert.Equal("5.00", UnitConverter.Format(5, "Length$Actual", "Linear", "Furlong"));
    }
}
