using System.Collections.Generic;
using System.Linq;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class ScannerChangeTests
    {
        private static ScannerChange Change(string inventoryID, string newLocation) =>
            new ScannerChange { Scan = new BarcodeScan { InventoryID = inventoryID }, NewLocation = newLocation };

        // The stock sync keeps one change per inventory slab: changes are the same when their scans share an InventoryID.
        [Fact]
        public void ChangesOfOneInventorySlabCollapse()
        {
            List<ScannerChange> changes = new List<ScannerChange> { Change("A1", "Rack 1"), Change("A1", "Rack 2"), Change("B2", "Rack 1") };

            Assert.Equal(new[] { "A1", "B2" }, changes.Distinct().Select(c => c.InventoryID));
            Assert.Equal(2, new HashSet<ScannerChange>(changes).Count);
            Assert.False(Change("A1", "Rack 1").Equals(null));
        }
    }
}
