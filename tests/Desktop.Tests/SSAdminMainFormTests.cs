using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SSAdmin;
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

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }
    }
}
