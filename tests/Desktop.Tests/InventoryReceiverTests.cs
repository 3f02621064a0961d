using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GarteLio.GallevanDatabase;
using GarviZo;
using GarviZo.Unit;
using InventoryReceiver.ViewModel;
using Xunit;
using LineItem = GarteLio.GallevanDatabase.PurchaseOrderLineItem;
using PurchaseOrderLineItem = InventoryReceiver.ViewModel.PurchaseOrderLineItem;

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
        public void AGroupResizedAndRedescribedLeavesItsCanceledSlabsAsTheyWere()
        {
            PurchaseOrderLineItemSlab Link(string status) => new PurchaseOrderLineItemSlab { Status = status, Slab = new Slab { Length = new Meter(3), Width = new Meter(2), SSDescription = "Polished" } };
            PurchaseOrderLineItemSlab open = Link("Window Opened"), canceled = Link("Canceled"), canceledAlone = Link("Canceled");
            var products = new List<VendorProduct> { new VendorProduct(), new VendorProduct() };
            var lines = new[] { new LineItem { PurchaseOrderLineItemSlabs = new List<PurchaseOrderLineItemSlab> { open, canceled } }, new LineItem { PurchaseOrderLineItemSlabs = new List<PurchaseOrderLineItemSlab> { canceledAlone } } };
            var group = new PurchaseOrderLineItemGroup(lines.Select(l => new PurchaseOrderLineItem(l, new List<string>(), products)).ToList(), new List<string>(), products, null);

            group.Length = new Measurement(new Meter(3.2));
            group.Width = new Measurement(new Meter(1.6));
            group.Description = "Honed";

            Assert.Equal(new[] { 3200.0, 1600.0 }, new[] { open.Slab.Length.Millimeters, open.Slab.Width.Millimeters });
            Assert.Equal("Honed", open.Slab.SSDescription);
            foreach (PurchaseOrderLineItemSlab kept in new[] { canceled, canceledAlone })
            {
                Assert.Equal(new[] { 3000.0, 2000.0 }, new[] { kept.Slab.Length.Millimeters, kept.Slab.Width.Millimeters });
                Assert.Equal("Polished", kept.Slab.SSDescription);
            }
        }

        // Mono cannot list this assembly's WPF types, nor is a server here to name its version: the
        // entity model builds from the types that load, for SQL Server 2008.
        static bool LoadableTypes(Assembly assembly, ref IEnumerable<Type> __result)
        {
            try { __result = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { __result = e.Types; }
            __result = __result.Where(type => { try { return type != null && !typeof(System.Data.Entity.Spatial.DbGeometry).IsAssignableFrom(type); } catch (TypeLoadException) { return false; } }).ToList();
            return false;
        }
        static bool NoConfiguration(ref Type __result) => (__result = null) != null;
        static bool Sql2008(ref string __result) => (__result = "2008") == null;

        internal static void ModelWithoutServer()
        {
            var harmony = new HarmonyLib.Harmony("Desktop.Tests.EntityModel");
            Assembly ef = typeof(DbContext).Assembly;
            foreach (MethodInfo find in ef.GetType("System.Data.Entity.Infrastructure.DependencyResolution.DbConfigurationFinder").GetMethods().Where(m => m.Name == "TryFindConfigurationType"))
                harmony.Patch(find, new HarmonyLib.HarmonyMethod(typeof(InventoryReceiverTests).GetMethod(nameof(NoConfiguration), BindingFlags.Static | BindingFlags.NonPublic)));
            harmony.Patch(ef.GetType("System.Data.Entity.Utilities.AssemblyExtensions").GetMethod("GetAccessibleTypes"), new HarmonyLib.HarmonyMethod(typeof(InventoryReceiverTests).GetMethod(nameof(LoadableTypes), BindingFlags.Static | BindingFlags.NonPublic)));
            harmony.Patch(typeof(System.Data.Entity.Infrastructure.DefaultManifestTokenResolver).GetMethod("ResolveManifestToken"), new HarmonyLib.HarmonyMethod(typeof(InventoryReceiverTests).GetMethod(nameof(Sql2008), BindingFlags.Static | BindingFlags.NonPublic)));
            Database.SetInitializer<GallevanDBDataContext>(null);
        }

        [Fact]
        public void TheOrdersTheReceiverReadsBringTheirLinesProductsAndSlabsByTheirStoredKeys()
        {
            ModelWithoutServer();

            using (var db = new GallevanDBDataContext("Data Source=127.0.0.1;Initial Catalog=GallevanMDF;User ID=sa;Password=none"))
            {
                var order = db.PurchaseOrders.Attach(new PurchaseOrder { PurchaseOrderID = Guid.NewGuid() });
                var line = db.PurchaseOrderLineItems.Attach(new LineItem { PurchaseOrderLineItemID = Guid.NewGuid() });
                var link = db.PurchaseOrderLineItemSlabs.Attach(new PurchaseOrderLineItemSlab { PurchaseOrderLineItemSlabID = Guid.NewGuid() });
                string Where(IQueryable load) { string sql = ((ObjectQuery)load).ToTraceString(); return sql.Substring(sql.IndexOf("WHERE")); }
                Assert.Equal("WHERE [Extent1].[PurchaseOrderUID] = @EntityKeyValue1", Where(db.Entry(order).Collection(o => o.PurchaseOrderLineItems).Query()));
                Assert.Equal("WHERE [Extent1].[ProductID] = @EntityKeyValue1", Where(db.Entry(line).Reference(l => l.VendorProduct).Query()));
                Assert.Equal("WHERE [Extent1].[PurchaseOrderLineItemUID] = @EntityKeyValue1", Where(db.Entry(line).Collection(l => l.PurchaseOrderLineItemSlabs).Query()));
                Assert.Equal("WHERE [Extent1].[SlabID] = @EntityKeyValue1", Where(db.Entry(link).Reference(l => l.Slab).Query()));
                Assert.DoesNotContain("_", db.PurchaseOrders.ToString() + db.Slabs.ToString());
            }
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

        [Fact]
        public void AGroupWithOneSlabReceivedLeavesTheOthersAsTheyWere()
        {
            PurchaseOrderLineItemSlab received = new PurchaseOrderLineItemSlab { Status = "Received" }, open = new PurchaseOrderLineItemSlab { Status = "Window Opened" }, other = new PurchaseOrderLineItemSlab { Status = "Not Opened" };
            var products = new List<VendorProduct> { new VendorProduct(), new VendorProduct() };
            var lines = new[] { new LineItem { PurchaseOrderLineItemSlabs = new List<PurchaseOrderLineItemSlab> { received, open } }, new LineItem { PurchaseOrderLineItemSlabs = new List<PurchaseOrderLineItemSlab> { other } } };
            new PurchaseOrderLineItemGroup(lines.Select(l => new PurchaseOrderLineItem(l, new List<string>(), products)).ToList(), new List<string>(), products, null);
            Assert.Equal(new[] { "Received", "Window Opened", "Not Opened" }, new[] { received.Status, open.Status, other.Status });
        }

        [Fact]
        public void AScannedSlabIsRecordedOnceInItsGroup()
        {
            var line = Line(1, "A", "Marble");
            line.PurchaseOrderLineItemID = Guid.NewGuid();
            Slab first = new Slab { SlabID = Guid.NewGuid(), BarcodeText = "B1" }, second = new Slab { SlabID = Guid.NewGuid(), BarcodeText = "B2" };
            foreach (Slab slab in new[] { first, second })
            {
                var link = new PurchaseOrderLineItemSlab { SlabUID = slab.SlabID, Slab = slab, PurchaseOrderLineItemUID = line.PurchaseOrderLineItemID };
                slab.PurchaseOrderLineItemSlabs = new List<PurchaseOrderLineItemSlab> { link };
                line.PurchaseOrderLineItemSlabs.Add(link);
            }
            var model = (InventoryReceiverViewModel)FormatterServices.GetUninitializedObject(typeof(InventoryReceiverViewModel));
            model.SelectedPOGroup = new PurchaseOrderLineItemGroup("A", "Marble", new List<LineItem> { line });

            model.HandleBarcode("B1");
            model.HandleBarcode("B2");
            model.HandleBarcode("B1");

            Assert.Equal(new[] { first, second }, Assert.Single(model.SelectedPOGroup.part.Values));
            Assert.Empty(model.SelectedPOGroup.Slabids);
        }
    }
}
