using System;
using System.Data.SqlClient;
using System.Linq;
using SSAdmin.Model;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's description editor: its tree of descriptions and the SQL values of one edit.
    /// </summary>
    public class DescriptionEditorTests
    {
        [Fact]
        public void TheTreeSharesLevelsIgnoringCaseAndKeepsEachNameApart()
        {
            var model = new DescriptionEditorModel();
            model.Add(new MigrationItem(null, new PropertySet("Granite", "Acme", "Snow", "Polished")));
            model.Add(new MigrationItem(null, new PropertySet("granite", "ACME", "Snow", "Polished")));
            model.Add(new MigrationItem(null, new PropertySet("Marble", "Acme", "Snow", "Honed")));

            var roots = model.TreeRoot;

            Assert.Equal(new[] { "Granite", "Marble" }, roots.Select(n => n.Data.Value));
            var product = roots[0].Children.Single().Children.Single();
            Assert.Equal(2, product.Children.Count());
            Assert.NotNull(model.FindNode(model.Items[2]));
        }

        [Fact]
        public void AnEditGivesItsBeforeAndAfterFieldsAndFinishToTheCommand()
        {
            var item = new MigrationItem(new PropertySet("Granite", null, null, "Snow"), new PropertySet("Granite", "Acme", null, "Snow"));
            item.OptionalFinish = "Polished";
            using (var cmd = new SqlCommand())
            {
                Assert.True(item.UpdateSQLParameters(cmd));

                Assert.Equal(DBNull.Value, cmd.Parameters["@BeforeManufacturer"].Value);
                Assert.Equal("Acme", cmd.Parameters["@AfterManufacturer"].Value);
                Assert.Equal("Snow", cmd.Parameters["@BeforeName"].Value);
                Assert.Equal("Polished", cmd.Parameters["@Finish"].Value);
            }
            Assert.False(new MigrationItem(new PropertySet(name: "A"), new PropertySet(name: "A")).UpdateSQLParameters(new SqlCommand()));
        }
    }
}
