using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ObtaNor.LiveScan;
using Xunit;

namespace Desktop.Tests
{
    public class LiveScanTests
    {
        private static LiveScanModel Model(string view = null, string scanLocation = "Rack 2") =>
            new LiveScanModel(new LiveScanJournalConfig { ConnectionString = string.Empty }) { SelectedView = view, ScanLocation = scanLocation, Username = "op" };

        // A slab the view holds, not yet scanned.
        private static SlabChangeViewModel InView(string barcode, string view) =>
            new SlabChangeViewModel(Guid.NewGuid(), Guid.NewGuid(), DateTime.Now, barcode, view, "Available", ChangeType.NotScanned,
                "op", view, view, "Available", DateTime.Now, "Granite", barcode, "30", DateTime.Now);

        // The slabs the view holds, put into the model as its state manager holds them.
        internal static void Load(LiveScanModel model, params SlabChangeViewModel[] slabs)
        {
            var state = (StateManager)typeof(LiveScanModel).GetField("_stateManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(model);
            model.InLoad = true;
            foreach (var slab in slabs)
            {
                state.AddItemDirect(slab);
                model.AllChanges.Add(slab);
            }
            model.InLoad = false;
        }

        private static async Task Accept(LiveScanModel model, string barcode)
        {
            var accepted = new TaskCompletionSource<BarcodeAcceptedEvent>();
            Action<BarcodeAcceptedEvent> handler = e => accepted.TrySetResult(e);
            model.BarcodeAccepted += handler;
            model.AcceptBarcode(barcode);
            await Task.WhenAny(accepted.Task, Task.Delay(5000));
            model.BarcodeAccepted -= handler;
            Assert.True(accepted.Task.IsCompleted);
        }

        // The scan list fills from the model: an accepted barcode becomes a change of the shown list and a journal change.
        [Fact]
        public async Task AcceptedBarcodeFillsTheScanList()
        {
            var model = Model();
            var journal = new List<JournalChangedEvent>();
            model.JournalChanged += journal.Add;

            await Accept(model, "S1");

            var change = Assert.Single(model.AllChanges);
            Assert.Equal(("S1", "Rack 2", ChangeType.LocationChanged), (change.Barcode, change.NewLocation, change.Classification));
            Assert.Same(change, journal.Last().AppliedChange);
            Assert.Equal("S1", journal.Last().NewestEntry.Barcode);
            Assert.Equal(new[] { "S1" }, new JournalViewModel(model).Entries.Select(e => e.Barcode));
        }

        // A scan of a slab the view already holds updates that change: in place it is no change, elsewhere unexpected.
        [Theory]
        [InlineData("Rack 1", ChangeType.NoChange)]
        [InlineData("Rack 9", ChangeType.Unexpected)]
        public async Task ScanOfASlabInViewIsClassifiedAgainstTheView(string scanLocation, ChangeType expected)
        {
            var model = Model("Rack 1", scanLocation);
            Load(model, InView("S1", "Rack 1"), InView("S2", "Rack 1"));

            await Accept(model, "S1");

            Assert.Equal(2, model.AllChanges.Count);
            Assert.Equal(expected, model.AllChanges.Single(c => c.Barcode == "S1").Classification);
            Assert.Equal(ChangeType.NotScanned, model.AllChanges.Single(c => c.Barcode == "S2").Classification);
        }

        // A merged scan is classified again from its location; a database merge makes the classification final; a location scan keeps its status.
        [Fact]
        public void MergedChangesAreClassifiedAgain()
        {
            var scan = InView("S1", "Rack 1");
            scan.Classification = ChangeType.NoChange;
            scan.UpdateFrom(new SlabChangeViewModel { NewLocation = "Rack 9", NewStatus = "Sold" });

            var stored = InView("S2", "Rack 1");
            stored.Classification = ChangeType.NoChange;
            stored.UpdateFrom(new SlabChangeViewModel { NewLocation = "Rack 1" }, fromDatabase: true);
            stored.UpdateFrom(new SlabChangeViewModel { NewLocation = "Rack 9" });

            var location = new SlabChangeViewModel("Rack 1", DateTime.Now, ChangeType.Location);
            location.UpdateFrom(new SlabChangeViewModel { NewStatus = "Sold" });

            Assert.Equal((ChangeType.Unexpected, "Sold"), (scan.Classification, scan.NewStatus));
            Assert.Equal((ChangeType.NoChange, true), (stored.Classification, stored.IsClassificationFinal));
            Assert.Equal((ChangeType.Location, null), (location.Classification, location.NewStatus));
        }

        // Queued changes are placed or removed by their IsDeleted flag, removal matching the scan id; one notice per batch.
        [Fact]
        public void StateManagerPlacesAndRemovesQueuedChanges()
        {
            var notices = new List<(string action, int count)>();
            var state = new StateManager(null, (all, items, action, rebuild, a, r) => notices.Add((action, items.Count)));
            var first = InView("S1", "Rack 1");
            var second = InView("S2", "Rack 1");
            state.QueueForInsertion(first);
            state.QueueForInsertion(second);
            state.QueueForInsertion(first);
            state.ProcessQueuedChanges();

            var sameScan = first.Clone();
            sameScan.IsDeleted = true;
            state.QueueForDeletion(sameScan);
            state.ProcessQueuedChanges();

            Assert.Equal(new[] { ("Add", 2), ("Remove", 1) }, notices);
            Assert.Equal(new[] { "S2" }, state.AllChanges.Select(c => c.Barcode));
        }

        // Validation results mark the matching slabs; the summary counts remnant conflicts and locked slabs among the changes.
        [Fact]
        public void ValidationResultsMarkSlabsAndSummarise()
        {
            var service = new SlabStatusValidationService(string.Empty);
            var slabs = new[] { InView("S1", "Rack 1"), InView("S2", "Rack 1"), InView("S3", "Rack 1") };
            var result = new ValidationResult
            {
                Errors = new List<ValidationErrorInfo>
                {
                    new ValidationErrorInfo { SlabUID = slabs[0].SlabUID.Value, ErrorType = "REMNANT", ErrorMessage = "REMNANT STATUS CONFLICT", ProblematicStatus = "Remnant" },
                    new ValidationErrorInfo { SlabUID = slabs[1].SlabUID.Value, ErrorType = "LOCK", ErrorMessage = "slab is locked", ProblematicStatus = "Sold" },
                    new ValidationErrorInfo { SlabUID = Guid.NewGuid(), ErrorType = "LOCK", ErrorMessage = "locked" }
                }
            };

            service.ApplyValidationResults(slabs, result);
            var summary = service.CreateValidationSummary(slabs);

            Assert.Equal(new[] { true, true, false }, slabs.Select(s => s.HasStatusValidationError));
            Assert.Equal("Remnant", slabs[0].NewStatus);
            Assert.Equal((2, 1, 1, 3), (summary.TotalErrors, summary.RemnantCreationErrors, summary.SlabLockErrors, summary.TotalSlabsBeingChanged));
            Assert.True(service.HasUnresolvedValidationErrors(slabs));
            Assert.Equal("2 of 3 slabs cannot take their new status: 1 remnant conflict(s), 1 locked slab(s).", summary.GetErrorSummaryText());
        }

        // The database's validation rows name a slab by its inventory id only: they mark that slab and leave its new status.
        [Fact]
        public void AValidationRowMarksTheSlabOfItsInventoryId()
        {
            var slabs = new[] { InView("S1", "Rack 1"), InView("S2", "Rack 1") };
            var result = new ValidationResult { Errors = new List<ValidationErrorInfo> { new ValidationErrorInfo { InventoryID = "S2", ErrorType = "LOCK", ErrorMessage = "slab is locked" } } };

            new SlabStatusValidationService(string.Empty).ApplyValidationResults(slabs, result);

            Assert.Equal(new[] { false, true }, slabs.Select(s => s.HasStatusValidationError));
            Assert.Equal("Available", slabs[1].NewStatus);
        }

        // A new status is validated at once; with no database the failure is kept as an error of the model.
        [Fact]
        public async Task StatusChangeIsValidatedAndAFailureRecorded()
        {
            var model = Model("Rack 1", "Rack 1");
            var slab = InView("S1", "Rack 1");
            Load(model, slab);
            await Accept(model, "S1");
            var errors = new TaskCompletionSource<ErrorCollectionChangedEvent>();
            model.ErrorCollectionChanged += e => errors.TrySetResult(e);

            slab.NewStatus = "Sold";

            await Task.WhenAny(errors.Task, Task.Delay(10000));
            Assert.True(errors.Task.IsCompleted);
            Assert.StartsWith("Status validation of S1 failed", errors.Task.Result.AddedErrors.Single().ErrorMessage);
            Assert.Equal(1, model.Errors.Count);
        }

        // Skipping the problematic slabs undoes their status change and clears their error; the model's report follows.
        [Fact]
        public void SkippingProblematicSlabsUndoesTheirStatus()
        {
            var model = Model("Rack 1");
            var slab = InView("S1", "Rack 1");
            Load(model, slab);
            slab.SetStatusValidationError("locked");
            Assert.True(model.HasUnresolvedStatusValidationErrors());

            model.InLoad = true;
            slab.NewStatus = "Sold";
            model.ResolveStatusValidation(StatusValidationResolution.SkipProblematic);
            model.InLoad = false;

            Assert.Equal(("Available", false), (slab.NewStatus, slab.HasStatusValidationError));
            Assert.Equal(0, model.GetStatusValidationSummary().TotalErrors);
        }

        // A commit goes ahead when forced or when no status is refused; it makes the new statuses the slabs' own and syncs the view's scans.
        [Fact]
        public async Task CommitMakesStatusesOwnAndSyncsScans()
        {
            var model = Model("Rack 1", "Rack 1");
            var slab = InView("S1", "Rack 1");
            Load(model, slab);
            await Accept(model, "S1");
            model.InLoad = true;
            slab.NewStatus = "Sold";
            slab.SetStatusValidationError("locked");
            model.InLoad = false;

            Assert.False(model.CommitChanges(false));
            Assert.True(model.CommitChanges(true));
            await model.CommitChangesAsync();

            Assert.Equal(("Sold", false, true), (slab.OldStatus, slab.IsStatusChanged, slab.IsSynchronized));
        }

        // Clearing my data drops the changes this user made and keeps the others'.
        [Fact]
        public async Task ClearingMyDataKeepsOtherUsersChanges()
        {
            var model = Model();
            await Accept(model, "S1");
            model.Username = "other";
            await Accept(model, "S2");

            model.Clear();

            Assert.Equal(new[] { "S1" }, model.AllChanges.Select(c => c.Barcode));
        }
    }
}
