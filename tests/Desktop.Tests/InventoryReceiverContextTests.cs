using System.Data.Entity;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Desktop.Tests
{
    public class InventoryReceiverContextTests
    {
        /// <summary>
        /// Entity Framework refuses to build a model where two sets hold one entity type, so the
        /// Inventory Receiver's read of the purchase orders would stop before the server.
        /// </summary>
        [Fact]
        public void TheEntityContextHoldsOneSetPerEntityType()
        {
            var sets = typeof(GarteLio.GallevanDatabase.GallevanDBDataContext).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)).Select(p => p.PropertyType).ToList();
            Assert.Contains(typeof(DbSet<GarteLio.GallevanDatabase.PurchaseOrder>), sets);
            Assert.Equal(sets.Count, sets.Distinct().Count());
        }
    }
}
