using System;
using PrideTra;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    public class SlabImageUpdaterTests
    {
        [Fact]
        public void RemovingStraySlabFilesAsksTheDatabaseForItsSlabsFirst()
        {
            var made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1,1", Catalog = "GallevanMDF", Username = "sa", Password = "none" };
            using (var db = new Context(made.ConnectionString + ";Connect Timeout=2"))
            {
                var updater = new Updater(db, "<PresentationOptions />");
                Assert.ThrowsAny<System.Data.Common.DbException>(() => updater.RemoveInvalidSlabFiles());
                updater.CloseConnection();
            }
        }
    }
}
