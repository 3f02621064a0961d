using GarviZo;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class ComboBoxUnitsTests
    {
        [Fact]
        public void AValueGoesThroughTheUnitsMixinAndComesBackAsACopy()
        {
            using (var box = new ComboBoxUnits { Name = "ComboBoxUnitsTest" })
            {
                int changes = 0;
                box.ValueChanged += (sender, e) => changes++;
                var length = new Measurement(12, UnitSelection.Millimeter);

                box.Value = length;

                Assert.Equal(1, changes);
                Assert.NotSame(box.Value, box.Value);
                Assert.Equal(length, box.Value);
                Assert.Equal(UnitSelection.Millimeter, box.InternalUnits);
            }
        }
    }
}
