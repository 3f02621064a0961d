using System.Linq;
using System.Threading.Tasks;
using ObtaNor.LiveScan;
using Xunit;

namespace Desktop.Tests
{
    public class ScanBrowserListTests
    {
        // The scan browser's list (the synchronize view model's no-change list) shows the model's scans of its
        // classification only, and its status goes to them alone.
        [Fact]
        public async Task TheScanListShowsItsScansAndAppliesItsStatusToThem()
        {
            var model = new LiveScanModel(new LiveScanJournalConfig { ConnectionString = string.Empty }) { Username = "op" };
            SlabSyncList scans = SlabSyncHelpers.CreateSyncList(model, ChangeType.NoChange);
            Assert.False(scans.Any);

            await Accept(model, "S1");
            model.ScanLocation = "Rack 2";
            await Accept(model, "S2");

            Assert.Equal(new[] { "S1" }, scans.Select(s => s.Barcode));
            scans.SelectedStatus = "Sold";
            scans.ApplyStatus();
            Assert.Equal(new[] { "Sold", null }, model.AllChanges.OrderBy(c => c.Barcode).Select(c => c.NewStatus));
        }

        private static async Task Accept(LiveScanModel model, string barcode)
        {
            var accepted = new TaskCompletionSource<BarcodeAcceptedEvent>();
            model.BarcodeAccepted += e => accepted.TrySetResult(e);
            model.AcceptBarcode(barcode);
            await Task.WhenAny(accepted.Task, Task.Delay(5000));
            Assert.True(accepted.Task.IsCompleted);
        }
    }
}
