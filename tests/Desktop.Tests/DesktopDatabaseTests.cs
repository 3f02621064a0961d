using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GarteLio.GallevanDatabase;
using GarviZo;
using PririRen;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// The desktop database context on made settings: no SQL Server is here, so the queries are read, not run.
    /// </summary>
    public class DesktopDatabaseTests
    {
        static readonly Context.ConnectionParameters Made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1", Catalog = "GallevanMDF", Username = "sa", Password = "none" };

        [Fact]
        public void EveryTableOfTheContextTranslatesItsQuery()
        {
            using (Context db = new Context(Made.ConnectionString))
            {
                var tables = typeof(Context).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(Table<>)).ToList();
                Assert.True(tables.Count > 30);
                foreach (PropertyInfo table in tables)
                {
                    Assert.StartsWith("SELECT ", db.GetCommand((IQueryable)table.GetValue(db)).CommandText);
                }
                Assert.Contains("[t0].[State] AS [State1]", db.GetCommand(db.States).CommandText);
                Assert.Contains("FROM [Attachments].[Jobs]", db.GetCommand(db.AttachmentsJobs).CommandText);
                Assert.Contains("FROM [dbo].[PurchaseOrderLineItems]", db.GetCommand(db.PurchaseOrderLineItems).CommandText);
            }
        }

        [Fact]
        public void ADatabaseSlabContainsABoxInsideItsTraceOnly()
        {
            var slab = (DBSlab)FormatterServices.GetUninitializedObject(typeof(DBSlab));
            typeof(DBSlab).GetField("trace", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(slab, new List<List<BasicPoint>> { new List<BasicPoint> { new BasicPoint(0, 0), new BasicPoint(3000, 0), new BasicPoint(3000, 2000) } });
            Assert.Equal(3000, slab.WorkingBounds.Width);
            Assert.True(slab.Contains(new BoundingBox(10, 10, 500, 500)));
            Assert.False(slab.Contains(new BoundingBox(2900, 10, 3100, 500)));
        }

        [Fact]
        public void TheCutGeometryStartsWithTheUncutSlabAndKeepsHolesInTheirPieces()
        {
            var item = new JobItem { JobItemID = Guid.NewGuid(), Job = new Job(), Contours = new List<JobItemContour>() };
            var piece = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(10, 10), new FenreLor.ContourPoint(50, 10), new FenreLor.ContourPoint(50, 40), new FenreLor.ContourPoint(10, 10) };
            var hole = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(20, 15), new FenreLor.ContourPoint(30, 15), new FenreLor.ContourPoint(30, 20), new FenreLor.ContourPoint(20, 15) };
            item.Contours.Add(new JobItemContour { JobItemUID = item.JobItemID, ContourType = "Cutout", Contour = new GarteLio.NestContour { uid = Guid.NewGuid(), points = piece, RoughSurfaces = GarteLio.NestContour.RoughSurfaceType.Nothing, holes = new List<FenreLor.Contour> { new FenreLor.Contour { points = hole } } } });
            var db = (GallevanDBDataContext)FormatterServices.GetUninitializedObject(typeof(GallevanDBDataContext));
            db.JobItemContours = new Rows<JobItemContour>(item.Contours);
            var result = item.GetSlabAndCounterGeometry(db, new JobSlab { JobItem = item }, JobItem.DecorationStyle.ForPrint);
            Assert.Equal(new double[] { 0, 3, 3, 3 }, result.Select(contour => contour.attributes.kerf));
            Assert.All(result[3].subs[0].points, point => Assert.True(result[2].GetBoundingBox().ContainsPoint(point)));
        }

        internal class Rows<T> : System.Data.Entity.DbSet<T>, IQueryable<T> where T : class
        {
            readonly IQueryable<T> rows;
            public Rows(IEnumerable<T> rows) { this.rows = rows.AsQueryable(); }
            Type IQueryable.ElementType => rows.ElementType;
            System.Linq.Expressions.Expression IQueryable.Expression => rows.Expression;
            IQueryProvider IQueryable.Provider => rows.Provider;
            IEnumerator<T> IEnumerable<T>.GetEnumerator() => rows.GetEnumerator();
        }

        // Fits a 20 by 2 bar whose lower edge is at y on a 100 by 50 slab at the given location and slab rotation.
        static bool FitIndicatorBar(int location, double rotation, double y, out FenreLor.Contour bar)
        {
            var slab = (DBSlab)FormatterServices.GetUninitializedObject(typeof(DBSlab));
            typeof(DBSlab).GetField("usableRotation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(slab, new Angle(rotation));
            var outline = new FenreLor.Contour { points = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(0, 0), new FenreLor.ContourPoint(100, 0), new FenreLor.ContourPoint(100, 50), new FenreLor.ContourPoint(0, 50) } };
            bar = new FenreLor.Contour { points = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(10, y), new FenreLor.ContourPoint(30, y), new FenreLor.ContourPoint(30, y + 2), new FenreLor.ContourPoint(10, y + 2) } };
            MethodInfo fit = typeof(JobItem).GetMethod("FitIndicatorBar", BindingFlags.Static | BindingFlags.NonPublic);
            JobItem.indicatorBarLocation = location;
            try
            {
                return (bool)fit.Invoke(null, new object[] { slab, new List<FenreLor.Contour> { outline }, BasicMatrix.MakeTranslation(0, 0, 0), BasicMatrix.MakeTranslation(0, 0, 0), bar });
            }
            finally
            {
                JobItem.indicatorBarLocation = -1;
            }
        }

        [Fact]
        public void AnIndicatorBarTurnedAlongTheSlabSideKeepsItsShape()
        {
            Assert.True(FitIndicatorBar(1, 0, 10, out FenreLor.Contour bar));
            Assert.Equal(2, bar.GetBoundingBox().Width, 6);
            Assert.Equal(20, bar.GetBoundingBox().Height, 6);

            Assert.False(FitIndicatorBar(5, 90, 10, out bar));
            Assert.Equal(2, bar.GetBoundingBox().Width, 6);
            Assert.Equal(20, bar.GetBoundingBox().Height, 6);
        }

        [Fact]
        public void AHoleFarFromTheBarEdgeIsNoIndicatorBarAndStaysPut()
        {
            Assert.False(FitIndicatorBar(0, 0, 30, out FenreLor.Contour bar));
            Assert.Equal(30, bar.GetBoundingBox().min.Y, 6);

            Assert.False(FitIndicatorBar(2, 0, 10, out bar));
            Assert.Equal(10, bar.GetBoundingBox().min.Y, 6);
        }

        [Fact]
        public void AVendorProductReadsTheStateStoredOnIt()
        {
            var product = new VendorProduct();
            // The setter's own store: its dispatcher call needs WPF.
            typeof(CalvoTia.ExpandingStateChangeOriginator).GetMethod("CreateOrUpdateProperty", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string), typeof(object) }, null).Invoke(product, new object[] { "SlabtributeState", VendorProduct.SlabtributeStates.NeedSave });
            Assert.Equal(VendorProduct.SlabtributeStates.NeedSave, product.SlabtributeState);
        }

        class StoredProduct : VendorProduct
        {
            protected override string GetStoragePathExtraData() => "Products.Slabtributes.version.values";
            public Dictionary<string, object> Json => GetProperty<Dictionary<string, object>>("SlabtributesJSON");
        }

        [Fact]
        public void AVendorProductKeepsItsOwnSlabtributeValuesOverTheDefaults()
        {
            var stored = new VendorProductSlabtribute { StorageGUID = "version.values", Data = new Dictionary<string, object> { { "Colour", "Blue" } } };
            var definition = new SlabtributeDefinition { Name = "Granite", Type = "Stone", DefinitionVersionStorageGUID = "[\"version\",\"values\"]", Slabtributes = { stored }, Versions = { new VendorProductSlabtribute() }, Repository = new VendorProductSlabtribute { Data = new Dictionary<string, object> { { "Colour", "White" }, { "Finish", "Polished" } } } };
            var db = (GallevanDBDataContext)FormatterServices.GetUninitializedObject(typeof(GallevanDBDataContext));
            db.SlabtributeDefinitions = new Rows<SlabtributeDefinition>(new[] { definition });
            // Made on a thread without a dispatcher, the product hands back the dictionary itself.
            Dictionary<string, object> data = null;
            var reader = new System.Threading.Thread(() => data = new StoredProduct { Database = db }.Json);
            reader.Start();
            reader.Join();
            Assert.Equal("Blue", data["Colour"]);
            Assert.Equal("Polished", data["Finish"]);
            Assert.Equal(new[] { "Colour" }, stored.Data.Keys);
        }
    }
}
