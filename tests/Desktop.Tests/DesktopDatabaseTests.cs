using System;
using System.Data.Linq;
using System.Linq;
using System.Reflection;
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
    }
}
