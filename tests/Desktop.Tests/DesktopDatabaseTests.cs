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
        public void AVendorProductReadsTheStateStoredOnIt()
        {
            var product = new VendorProduct();
            // The setter's own store: its dispatcher call needs WPF.
            typeof(CalvoTia.ExpandingStateChangeOriginator).GetMethod("CreateOrUpdateProperty", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string), typeof(object) }, null).Invoke(product, new object[] { "SlabtributeState", VendorProduct.SlabtributeStates.NeedSave });
            Assert.Equal(VendorProduct.SlabtributeStates.NeedSave, product.SlabtributeState);
        }
    }
}
