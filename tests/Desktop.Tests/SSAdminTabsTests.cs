using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GarteLio.Slabtributes;
using System.Reflection;
using System.Windows.Forms;
using GarteLio;
using GarteLio.GallevanDatabase;
using SSAdmin;
using SSAdmin.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's screens on made data: the view filter type dialog and the company addresses.
    /// </summary>
    public class SSAdminTabsTests
    {
        [Fact]
        public void TheViewTypeDialogGivesTheCheckedTypeAndClosesOnOk()
        {
            using (var form = new ViewTypeForm())
            {
                Assert.Equal(SlabFilterView.FilterType.SlabManagement, form.FilterType);
                ((RadioButton)typeof(ViewTypeForm).GetField("publicRadioButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                Assert.Equal(SlabFilterView.FilterType.Inventory, form.FilterType);
                ((RadioButton)typeof(ViewTypeForm).GetField("systemRadioButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                Assert.Equal(SlabFilterView.FilterType.Internal, form.FilterType);
                typeof(ViewTypeForm).GetMethod("OKButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void AnAddressEditedInItsPanelReachesTheSelectedCompany()
        {
            var model = new CompanyAddressViewModel();
            var company = new CompanyAddress { ContactInfo = new ContactInfo { BillToCity = "Leeds", ShipToCity = "York" } };
            model.SelectedCompany = company;
            Assert.Equal("Leeds", model.BillTo.City);
            model.BillTo.City = "Hull";
            model.ShipTo.Plant = "North";
            Assert.Equal("Hull", company.ContactInfo.BillToCity);
            Assert.Equal("York", company.ContactInfo.ShipToCity);
            Assert.Equal("North", company.ShipToPlant);
        }

        [Fact]
        public void WithNoConnectionTheCompanyAddressesPageListsNoCompanies()
        {
            // The page loads its model on the main form's database, which is null with no connection.
            var model = new CompanyAddressViewModel();
            model.SetDatabase(null);
            Assert.Null(model.CompaniesAddresses);
        }

        [Fact]
        public void ContactDetailsCopyTheChosenSideAndCompareFieldByField()
        {
            var info = new ContactInfo { BillToFirst = "Ann", BillToLast = "Smith", ShipToFirst = "Bob", ShipToCity = "York" };
            var billing = new ContactDetails(info, true);
            Assert.Equal("Ann Smith", billing.FullName);
            Assert.Equal("York", new ContactDetails(info, false).City);
            Assert.True(billing.IsEqual(new ContactDetails(info, true)));
            Assert.False(billing.IsEqual(new ContactDetails(info, false)));
        }
    
        static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        static void Call(object target, string name) => target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { target, EventArgs.Empty });

        [Fact]
        public void TheSlabPropertiesTabAddsATypedChoiceOnceAndKeepsAHeadingEdit()
        {
            // A set of made definitions, as the database would give them.
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            SlabtributeDef material = new SlabtributeDef("Material", false, false, true) { Heading = "Material", Type = Slabtribute.FieldTypes.Choice };
            set.SlabtributeDefinitions = new List<SlabtributeDef> { material, new SlabtributeDef("Finish", false, false, true) { Heading = "Finish" } };
            using (var tab = new SlabPropertiesTab())
            {
                tab.DefinitionSet = set;
                tab.CreateControl();
                typeof(SlabPropertiesTab).GetMethod("CancelChanges", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, null);
                TreeView definitions = Field<TreeView>(tab, "treeDefinitions");
                Assert.Equal(new[] { "Material", "Finish" }, definitions.Nodes.Cast<TreeNode>().Select(node => node.Text));

                TextBox code = Field<TextBox>(tab, "txtCode");
                code.Text = " Black ";
                Call(tab, "SelectNewChoice_Click");
                code.Text = "Black";
                Call(tab, "SelectNewChoice_Click");
                Assert.Equal(new[] { "Black" }, material.Choices.Select(choice => choice.Choice));
                Assert.Equal(new[] { "Black" }, Field<TreeView>(tab, "treeChoices").Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal("", code.Text);

                // A heading left empty is a harmless mistake: the definition keeps it.
                Field<TextBox>(tab, "txtHeading").Text = "";
                Assert.Equal("", material.Heading);
                Assert.True(Field<Button>(tab, "butSave").Enabled);
            }
        }
    
        [Fact]
        public void ChoosingARoleListsItsViewPermissionsAndAChangedPermissionIsGranted()
        {
            var permissions = new System.Data.DataTable();
            foreach (string column in new[] { "Name", "Description", "Create", "Read", "Update", "Delete" })
                permissions.Columns.Add(column);
            permissions.Rows.Add("Inventory.Slabs", "Slabs", null, "DENY", "GRANT", null);
            var made = new MadeConnection { Answer = command => permissions };
            using (var form = new SSAdminMainForm())
            {
                ListBox roles = Field<ListBox>(form, "listRoles");
                DataGridView grid = Field<DataGridView>(form, "gridPermissions");
                form.Show();
                typeof(SSAdminMainForm).GetField("database", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, made.Db);
                // A role's name is one identifier, a dot in it too.
                roles.Items.Add(new DisplayedRole(new ServiceContracts.GetRolesResult { Name = "Shop.Cutters" }));
                roles.SelectedIndex = 0;
                ViewPermissionRow row = ((IEnumerable<ViewPermissionRow>)grid.DataSource).Single();
                Assert.Equal(new[] { ViewPermissionRow.RevokeText, ViewPermissionRow.DenyText, ViewPermissionRow.GrantText, ViewPermissionRow.RevokeText }, new[] { row.Create, row.Read, row.Update, row.Delete });
                Application.DoEvents();
                // The view's name cannot be typed over, and the grid lists the views only.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                if (grid.BeginEdit(true)) { grid.EditingControl.Text = "Jobs"; grid.EndEdit(); }
                Assert.Equal(1, grid.Rows.Count);
                grid.Rows[0].Cells[2].Value = ViewPermissionRow.GrantText;
                Assert.Equal("GRANT INSERT ON [Inventory].[Slabs] TO [Shop.Cutters]", made.Sent.Single().CommandText);
            }
        }
    
        [Fact]
        public void AChoiceMovesUpByItsMenuAndADroppedChoiceBecomesAChild()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            SlabtributeDef material = new SlabtributeDef("Material", false, false, true) { Heading = "Material" };
            set.SlabtributeDefinitions = new List<SlabtributeDef> { material };
            using (var form = new Form())
            using (var tab = new SlabPropertiesTab { DefinitionSet = set, Dock = DockStyle.Fill })
            {
                form.Controls.Add(tab);
                form.Show();
                Application.DoEvents();
                TextBox code = Field<TextBox>(tab, "txtCode");
                foreach (string typed in new[] { "Granite", "Marble", "Honed" })
                {
                    code.Text = typed;
                    Call(tab, "SelectNewChoice_Click");
                }
                TreeView choices = Field<TreeView>(tab, "treeChoices");
                choices.SelectedNode = choices.Nodes[1];
                ToolStripItem[] menu = choices.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray();
                menu.Single(item => item.Text == "Move up").PerformClick();
                Assert.Equal(new[] { "Marble", "Granite", "Honed" }, choices.Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal(0, material.Choices.Single(choice => choice.Choice == "Marble").Ordinal);
                // The first choice stays first.
                choices.SelectedNode = choices.Nodes[0];
                menu.Single(item => item.Text == "Move up").PerformClick();
                Assert.Equal("Marble", choices.Nodes[0].Text);

                TreeNode honed = choices.Nodes[2], granite = choices.Nodes[1];
                Action<TreeNode, TreeNode> dropOn = (dragged, target) =>
                {
                    var at = choices.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                    typeof(SlabPropertiesTab).GetMethod("treeChoices_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { choices, new DragEventArgs(new DataObject(dragged), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move) });
                };
                dropOn(honed, granite);
                GarteLio.SlabtributeChoice honedChoice = material.Choices.Single(choice => choice.Choice == "Honed");
                Assert.Equal("Granite", honedChoice.ParentChoice.Choice);
                Assert.Equal(new[] { "Granite", "Marble" }, material.Designs.Select(choice => choice.Choice).OrderBy(name => name));
                Assert.Same(granite, honed.Parent);

                // Granite dropped on Honed, its child, stays where it was (each under the other overflowed the stack).
                choices.ExpandAll();
                Application.DoEvents();
                dropOn(granite, honed);
                Assert.Same(granite, honed.Parent);
                Assert.Null(granite.Parent);
                Assert.Null(material.Choices.Single(choice => choice.Choice == "Granite").ParentChoice);
            }
        }
    
        [Fact]
        public void DuplicateCopiesTheDefinitionWithItsChoicesAndRemoveTakesTheSelectedChoice()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            SlabtributeDef material = new SlabtributeDef("Material", false, false, true) { Heading = "Material" };
            set.SlabtributeDefinitions = new List<SlabtributeDef> { material, new SlabtributeDef("Finish", false, false, true) { Heading = "Finish" } };
            using (var form = new Form())
            using (var tab = new SlabPropertiesTab { DefinitionSet = set, Dock = DockStyle.Fill })
            {
                form.Controls.Add(tab);
                form.Show();
                Application.DoEvents();
                TextBox code = Field<TextBox>(tab, "txtCode");
                foreach (string typed in new[] { "Granite", "Marble" })
                {
                    code.Text = typed;
                    Call(tab, "SelectNewChoice_Click");
                }
                Field<Button>(tab, "butDefinitionDuplicate").PerformClick();
                Assert.Equal(new[] { "Material", "Material_copy", "Finish" }, set.SlabtributeDefinitions.Select(definition => definition.Name));
                Assert.Equal(new[] { "Material", "Material copy", "Finish" }, Field<TreeView>(tab, "treeDefinitions").Nodes.Cast<TreeNode>().Select(node => node.Text));
                SlabtributeDef copy = set.SlabtributeDefinitions[1];
                Assert.Equal(new[] { "Granite", "Marble" }, copy.Choices.Select(choice => choice.Choice));
                Assert.True(copy.Custom);

                TreeView choices = Field<TreeView>(tab, "treeChoices");
                choices.SelectedNode = choices.Nodes[0];
                Field<Button>(tab, "butRemove").PerformClick();
                Assert.Equal(new[] { "Marble" }, copy.Choices.Select(choice => choice.Choice));
                Assert.Equal(new[] { "Granite", "Marble" }, material.Choices.Select(choice => choice.Choice));
            }
        }
    }
}
