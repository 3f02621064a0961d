using System.Collections.Generic;
using SSAdmin.Model;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's description migrations: one description edit (Before to After) and its tree node.
    /// </summary>
    public class SSAdminDescriptionMigrationTests
    {
        [Fact]
        public void AnEditedDescriptionShowsItsAfterValueInTheTreeAndHasChanges()
        {
            var item = new MigrationItem(new PropertySet("Granite", "Acme", null, "Snow"), new PropertySet("Granite", "Acme", null, "Snow"));
            var node = new MigratedNode(3, item);
            var raised = new List<string>();
            node.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            Assert.False(item.HasChanges());
            item.SetValueAtLevel(3, "Snow White");
            item.After = item.After.Clone();

            Assert.True(item.HasChanges());
            Assert.Equal("Snow White", node.Value);
            Assert.Equal("Snow", item.Before.Name);
            Assert.Contains("Value", raised);
        }

        [Fact]
        public void ItemsOrderByBeforeThenAfterAndAFinishCountsAsAChange()
        {
            var a = new MigrationItem(new PropertySet("Granite", null, null, "A"), new PropertySet("Granite", null, null, "Z"));
            var b = new MigrationItem(new PropertySet("Granite", null, null, "A"), new PropertySet("Granite", null, null, "B"));
            Assert.True(a.CompareTo(b) > 0);
            Assert.Equal(1, a.CompareTo(null));
            Assert.Equal(-1, a.CompareTo((object)"A"));

            var same = new MigrationItem(new PropertySet(name: "A"), new PropertySet(name: "A"));
            same.OptionalFinish = "Polished";
            Assert.True(same.HasChanges());

            var final = a.CloneFinal();
            Assert.Equal("Z", final.Before.Name);
            Assert.False(final.HasChanges());
        }
    }
}
