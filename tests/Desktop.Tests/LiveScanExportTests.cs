using System;
using System.Linq;
using ObtaNor.LiveScan;
using Xunit;

namespace Desktop.Tests
{
    public class LiveScanExportTests
    {
        private static SlabChangeViewModel Change(string barcode, string view, string oldLocation) =>
            new SlabChangeViewModel(Guid.NewGuid(), Guid.NewGuid(), DateTime.Now, barcode, oldLocation, "Available", ChangeType.NotScanned,
                "op", view, oldLocation, "Available", DateTime.Now, "Granite", barcode, "30", DateTime.Now);

        // The export's and print page's view count: the slabs the counted view held before the
        // count, whether or not a scan has moved them since; changes of other racks are not counted.
        [Fact]
        public void ViewCountHoldsTheSlabsTheViewHeld()
        {
            var model = new LiveScanModel(new LiveScanJournalConfig { ConnectionString = string.Empty }) { SelectedView = "Rack 1", Username = "op" };
            LiveScanTests.Load(model, Change("S1", "Rack 1", "Rack 1"), Change("S2", "Rack 1", "Rack 1"), Change("S3", "Rack 1", "Rack 4"));
            model.AllChanges.Single(c => c.Barcode == "S2").NewLocation = "Rack 9";

            Assert.Equal(new[] { "S1", "S2" }, model.SlabsInView.Select(c => c.Barcode));
        }
    }
}
