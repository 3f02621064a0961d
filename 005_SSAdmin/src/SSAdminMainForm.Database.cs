using System;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using SSAdmin.ViewModel;

namespace SSAdmin
{
	/// <summary>
	/// The tabs of the main form that work on the database of the current connection: slab
	/// properties, triggered procedures, the roles, and the script hooks.
	/// </summary>
	public partial class SSAdminMainForm
	{
		private ServiceContracts.GallevanDBDataContext database;

		private ActionTabViewModel actionTab = new ActionTabViewModel();

		private TabPage pageSlabProperties;
		private TabPage pageActions;
		private TabPage pageScriptHooks;
		private SlabPropertiesTab slabPropertiesTab;
		private ComboBox comboTables;
		private DataGridView gridActions;
		private Button butApplyActions;

		partial void AddDatabaseTabs()
		{
			this.InitializeDatabaseTabs();
			// With no connection configured the tabs get no database and have nothing to show.
			ServiceContracts.GallevanDBDataContext.ConnectionParameters connection = PublicSettings.CurrentConnection;
			if (connection != null)
			{
				this.database = new ServiceContracts.GallevanDBDataContext(connection.ConnectionString);
			}
			this.listRoles.SelectedIndexChanged += new EventHandler(this.listRoles_SelectedIndexChanged);
			this.gridPermissions.CellValueChanged += new DataGridViewCellEventHandler(this.gridPermissions_CellValueChanged);
			this.slabPropertiesTab.Database = this.database;
			NWDatabase.Database = this.database;
			// The triggered procedures have their own context, so Apply and the slab properties' Save
			// each submit only their own edits.
			this.actionTab.SetDatabase(connection == null ? null : new ServiceContracts.GallevanDBDataContext(connection.ConnectionString));
			this.ShowActions();
			if (this.database != null)
			{
				this.slabPropertiesTab.DefinitionSet = new SlabtributeDefinitionSet(this.database);
				this.listRoles.Items.AddRange(this.database.GetRoles().Select(role => new DisplayedRole(role)).OrderBy(role => role).ToArray());
			}
		}

		/// <summary>
		/// The permissions the chosen role has on each view: a view's operation the role was
		/// neither granted nor denied shows as the default.
		/// </summary>
		private void listRoles_SelectedIndexChanged(object sender, EventArgs e)
		{
			DisplayedRole role = this.listRoles.SelectedItem as DisplayedRole;
			System.ComponentModel.BindingList<ViewPermissionRow> rows = new System.ComponentModel.BindingList<ViewPermissionRow>();
			if (role != null && this.database != null)
			{
				foreach (ServiceContracts.GetRoleViewPermissionsResult permission in this.database.GetRoleViewPermissions(role.Name, null))
				{
					ViewPermissionRow row = new ViewPermissionRow { Name = permission.Name, Description = permission.Description };
					string[] states = { permission.Create, permission.Read, permission.Update, permission.Delete };
					for (int index = 0; index < states.Length; index++)
					{
						row[index] = string.Equals(states[index], "GRANT", StringComparison.OrdinalIgnoreCase) ? ViewPermissionRow.GrantText : string.Equals(states[index], "DENY", StringComparison.OrdinalIgnoreCase) ? ViewPermissionRow.DenyText : ViewPermissionRow.RevokeText;
						row.SetDefault(index, row[index] == ViewPermissionRow.RevokeText);
					}
					rows.Add(row);
				}
			}
			this.gridPermissions.DataSource = rows;
		}

		/// <summary>
		/// A permission changed in the grid is granted, denied or revoked on the database at once.
		/// </summary>
		private void gridPermissions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			DisplayedRole role = this.listRoles.SelectedItem as DisplayedRole;
			// The first two columns are the view's name and description.
			if (role == null || e.RowIndex < 0 || e.ColumnIndex < 2)
			{
				return;
			}
			ViewPermissionRow row = (ViewPermissionRow)this.gridPermissions.Rows[e.RowIndex].DataBoundItem;
			int index = e.ColumnIndex - 2;
			string[] operations = { "INSERT", "SELECT", "UPDATE", "DELETE" };
			string action = row[index] == ViewPermissionRow.GrantText ? "GRANT" : row[index] == ViewPermissionRow.DenyText ? "DENY" : "REVOKE";
			// Names of views and roles cannot be parameters: they are quoted as identifiers, a view's part by part.
			string Quote(string name) => "[" + name.Replace("]", "]]") + "]";
			this.database.ExecuteCommand(action + " " + operations[index] + " ON " + string.Join(".", row.Name.Split('.').Select(Quote)) + (action == "REVOKE" ? " FROM " : " TO ") + Quote(role.Name));
			row.SetDefault(index, action == "REVOKE");
		}

		partial void OpenDatabaseTab(TabPage page)
		{
			if (page == this.pageScriptHooks)
			{
				WpfTabHost.ShowScriptHooks(page);
			}
		}

		private void ShowActions()
		{
			this.comboTables.DataSource = this.actionTab.Tables;
			this.gridActions.DataSource = this.actionTab.TableActions;
			this.butApplyActions.Enabled = (this.actionTab.TableActions != null);
		}

		private void comboTables_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.actionTab.SelectedTable = (string)this.comboTables.SelectedItem;
			this.gridActions.DataSource = this.actionTab.TableActions;
		}

		private void butApplyActions_Click(object sender, EventArgs e)
		{
			this.actionTab.ApplyChanges();
			this.gridActions.DataSource = this.actionTab.TableActions;
		}

		private void InitializeDatabaseTabs()
		{
			this.pageSlabProperties = new TabPage("Slab Properties");
			this.pageActions = new TabPage("Triggered Procedures");
			this.pageScriptHooks = new TabPage("Script Hooks");
			this.slabPropertiesTab = new SlabPropertiesTab();
			this.comboTables = new ComboBox();
			this.gridActions = new DataGridView();
			this.butApplyActions = new Button();
			// 
			// slabPropertiesTab
			// 
			this.slabPropertiesTab.Dock = DockStyle.Fill;
			this.pageSlabProperties.Controls.Add(this.slabPropertiesTab);
			// 
			// comboTables
			// 
			this.comboTables.Dock = DockStyle.Top;
			this.comboTables.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboTables.SelectionChangeCommitted += new EventHandler(this.comboTables_SelectionChangeCommitted);
			// 
			// gridActions
			// 
			this.gridActions.Dock = DockStyle.Fill;
			this.gridActions.BackgroundColor = SlabTheme.White;
			// 
			// butApplyActions
			// 
			this.butApplyActions.Dock = DockStyle.Bottom;
			this.butApplyActions.Text = "Apply";
			this.butApplyActions.Click += new EventHandler(this.butApplyActions_Click);
			this.pageActions.Controls.Add(this.gridActions);
			this.pageActions.Controls.Add(this.comboTables);
			this.pageActions.Controls.Add(this.butApplyActions);
			// The database tabs come first, as the slab properties are the main screen.
			this.tabControl.TabPages.Insert(0, this.pageSlabProperties);
			this.tabControl.TabPages.Insert(1, this.pageActions);
			this.tabControl.TabPages.Add(this.pageScriptHooks);
		}
	}
}
