using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarteLio;
using SSAdmin;
using SSAdmin.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    public class SSAdminMainFormTests
    {
        [Fact]
        public void TheMainFormStartsWithNoDatabaseAndOpensEachWinFormsTab()
        {
            using (SSAdminMainForm form = new SSAdminMainForm())
            {
                form.Show();
                Application.DoEvents();
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                // The WPF tabs are empty until opened; the WinForms tabs hold their screens.
                TabPage[] winFormsPages = tabs.TabPages.Cast<TabPage>().Where(page => page.Controls.Count > 0).ToArray();
                Assert.Equal(new[] { "Slab Properties", "Triggered Procedures", "Roles and Permissions" }, winFormsPages.Select(page => page.Text).ToArray());
                foreach (TabPage page in winFormsPages)
                {
                    tabs.SelectedTab = page;
                    Application.DoEvents();
                    Assert.True(page.Visible, page.Text);
                    // With no database nothing can be applied or saved.
                    foreach (Button button in Descendants(page).OfType<Button>().Where(button => button.Text == "Apply" || button.Text == "Save"))
                        Assert.False(button.Enabled, page.Text + ": " + button.Text);
                }

                // With no database the roles list stays empty; the permission choices come from the resources.
                TabPage roles = winFormsPages.Single(page => page.Text == "Roles and Permissions");
                Assert.Empty(roles.Controls.OfType<ListBox>().Single().Items);
                DataGridViewComboBoxColumn create = roles.Controls.OfType<DataGridView>().Single().Columns.OfType<DataGridViewComboBoxColumn>().First();
                Assert.Equal(new object[] { "Grant", "Deny", "(Default)" }, create.Items.Cast<object>().ToArray());
            }
        }

        [Fact]
        public void ApplyingTriggeredProceduresLeavesTheUnsavedSlabPropertiesUnsent()
        {
            Guid colour = Guid.NewGuid();
            var made = new MadeConnection(new GarteLio.GallevanDatabase.SlabtributeDefinition { DefinitionID = colour, Name = "Colour", Type = "Choice", Custom = true, NumericUnits = "varchar", NumericType = "string" },
                new GarteLio.GallevanDatabase.SlabtributeChoice { SlabtributeChoiceID = Guid.NewGuid(), SlabtributeDefinitionUID = colour, Choice = "Red" });
            Func<System.Data.Common.DbCommand, DataTable> rows = made.Answer;
            made.Answer = command => command.CommandText.Contains("INFORMATION_SCHEMA") || command.CommandText.Contains("GetRoles") ? new DataTable { Columns = { "TABLE_NAME" }, Rows = { { "JobItems" } } } : rows(command);
            var connection = new ServiceContracts.GallevanDBDataContext.ConnectionParameters { Server = "made", Catalog = "admin", Username = "sa", Password = "none" };
            made.Serve(connection.ConnectionString);
            PublicSettings.SetSingleConnection(connection);
            using (SSAdminMainForm form = new SSAdminMainForm())
            {
                // The form has its contexts; the other tests start with no connection.
                PublicSettings.CurrentConnection = null;
                form.Show();
                Application.DoEvents();
                SlabPropertiesTab tab = Field<SlabPropertiesTab>(form, "slabPropertiesTab");
                TreeView definitions = Field<TreeView>(tab, "treeDefinitions");
                definitions.SelectedNode = definitions.Nodes[0];
                Field<TextBox>(tab, "txtCode").Text = "Green";
                typeof(SlabPropertiesTab).GetMethod("SelectNewChoice_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { tab, EventArgs.Empty });
                Assert.True(Field<Button>(tab, "butSave").Enabled);

                // Apply with no triggered procedure edited sends nothing: the pending choice stays with its tab.
                Field<ActionTabViewModel>(form, "actionTab").ApplyChanges();
                Assert.Empty(made.Sent);
            }
        }

        static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }
    }
}
