using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using GarteLio.GallevanDatabase;
using InventoryReceiver.ViewModel;
using Xunit;
using LineItem = GarteLio.GallevanDatabase.PurchaseOrderLineItem;

namespace Desktop.Tests
{
    public class InventoryReceiverTests
    {
        static LineItem Line(int index, string group, string product, params Guid?[] slabs) => new LineItem
        {
            LineIndex = index,
            ItemGroup = group,
            VendorProduct = new VendorProduct { Name = product },
            PurchaseOrderLineItemSlabs = slabs.Select(s => new PurchaseOrderLineItemSlab { SlabUID = s }).ToList(),
        };

        static PurchaseOrder Order(params LineItem[] lines) => new PurchaseOrder { PurchaseOrderLineItems = lines };

        [Fact]
        public void VendorLinesAreGroupedByItemGroupWithTheirSlabsWaitingToBeScanned()
        {
            Guid a1 = Guid.NewGuid(), a3 = Guid.NewGuid(), b2 = Guid.NewGuid(), reviewed = Guid.NewGuid();
            var unrendered = Line(4, "A", "Onyx", Guid.NewGuid());
            unrendered.CuttingReviewSerialNumber = "CR-1";
            var rendered = Line(5, "C", "Slate", reviewed);
            rendered.CuttingReviewSerialNumber = "CR-2";
            rendered.renderings.Add(true);
            var vendor = new Vendor
            {
                PurchaseOrders = new[]
                {
                    Order(Line(3, "A", "Marble", a3), Line(2, "B", "Quartz", b2, null)),
                    Order(Line(1, "A", "Granite", a1)),
                    // An order with a reviewed line that has no rendering yet is left out whole.
                    Order(unrendered, Line(6, "B", "Quartz", Guid.NewGuid())),
                    Order(rendered),
                },
            };

            // The constructor reads every order from the database; the grid is built when a vendor is chosen.
            var model = (InventoryReceiverViewModel)FormatterServices.GetUninitializedObject(typeof(InventoryReceiverViewModel));
            model.POItems = new ObservableCollection<PurchaseOrderLineItemGroup>();
            model.SelectedVendor = vendor;

            Assert.Equal(new[] { "A", "B", "C" }, model.POItems.Select(g => g.ItemGroup));
            var a = model.POItems[0];
            Assert.Equal(new[] { 1, 3 }, a.PurchaseOrderLineItem.Select(l => l.LineIndex));
            Assert.Equal("Marble", a.ItemDescription);
            Assert.Equal(new[] { a1, a3 }, a.Slabids);
            Assert.Equal(new[] { b2 }, model.POItems[1].Slabids);
            Assert.Equal(new[] { reviewed }, model.POItems[2].Slabids);
        }

        [Fact]
        public void ExportWritesOneRowPerSlabWithCommasAndQuotesKeptInTheirColumn()
        {
            var line = Line(2, "A", "Marble, \"honed\"", Guid.NewGuid());
            line.PurchaseOrderLineItemSlabs.Single().Slab = new Slab { InventoryID = "INV-1", BarcodeText = "B1" };
            var model = (InventoryReceiverViewModel)FormatterServices.GetUninitializedObject(typeof(InventoryReceiverViewModel));
            model.ExportPOItemListForLabelling(new PurchaseOrder { Number = "PO-export", PurchaseOrderLineItems = new[] { line } });
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PO-export.csv");
            Assert.Equal("\"PO-export\",\"2\",\"Marble, \"\"honed\"\"\",\"INV-1\",\"B1\"", System.IO.File.ReadAllLines(file)[1]);
            System.IO.File.Delete(file);
        }
    }
}
