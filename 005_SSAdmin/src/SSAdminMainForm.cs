using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenveNex;

namespace SSAdmin
{
	/// <summary>
	/// The administration program's main window: one tab per administration screen. The tabs that
	/// work on the database of the current connection are added by AddDatabaseTabs
	/// (SSAdminMainForm.Database.cs). The WPF screens are created when their tab is first opened.
	/// </summary>
	public partial class SSAdminMainForm : Form
	{
		private TabControl tabControl;
		private TabPage pageRoles;
		private TabPage pageCompanyAddresses;
		private TabPage pageVendors;
		private ListBox listRoles;
		private DataGridView gridPermissions;

		public SSAdminMainForm()
		{
			this.InitializeComponent();
			this.AddDatabaseTabs();
		}

		partial void AddDatabaseTabs();

		partial void OpenDatabaseTab(TabPage page);

		/// <summary>
		/// Brings the main window up and closes the splash; the splash calls it again once it has
		/// closed.
		/// </summary>
		public void ShowMainWindow()
		{
			Splash.Shutdown();
			this.Show();
			this.Activate();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.ShowMainWindow();
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabPage page = this.tabControl.SelectedTab;
			// The WPF screens are built the first time their tab is opened.
			if (page == null || page.Controls.Count > 0)
			{
				return;
			}
			if (page == this.pageCompanyAddresses)
			{
				WpfTabHost.ShowCompanyAddresses(page);
			}
			else if (page == this.pageVendors)
			{
				WpfTabHost.ShowVendors(page);
			}
			else
			{
				this.OpenDatabaseTab(page);
			}
		}

		private DataGridViewComboBoxColumn PermissionColumn(string property)
		{
			DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
			column.DataPropertyName = property;
			column.HeaderText = property;
			column.Items.AddRange(ViewPermissionRow.GrantText, ViewPermissionRow.DenyText, ViewPermissionRow.RevokeText);
			return column;
		}

		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.pageRoles = new TabPage("Roles and Permissions");
			this.pageCompanyAddresses = new TabPage("Company Addresses");
			this.pageVendors = new TabPage("Vendors");
			this.listRoles = new ListBox();
			this.gridPermissions = new DataGridView();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// listRoles
			// 
			this.listRoles.Dock = DockStyle.Left;
			this.listRoles.Width = 200;
			// 
			// gridPermissions
			// 
			this.gridPermissions.Dock = DockStyle.Fill;
			this.gridPermissions.AutoGenerateColumns = false;
			this.gridPermissions.AllowUserToAddRows = false;
			this.gridPermissions.BackgroundColor = SlabTheme.White;
			this.gridPermissions.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = "Name", HeaderText = "Name", ReadOnly = true });
			this.gridPermissions.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = "Description", HeaderText = "Description", ReadOnly = true });
			this.gridPermissions.Columns.Add(this.PermissionColumn("Create"));
			this.gridPermissions.Columns.Add(this.PermissionColumn("Read"));
			this.gridPermissions.Columns.Add(this.PermissionColumn("Update"));
			this.gridPermissions.Columns.Add(this.PermissionColumn("Delete"));
			this.gridPermissions.DataSource = new BindingList<ViewPermissionRow>();
			this.pageRoles.Controls.Add(this.gridPermissions);
			this.pageRoles.Controls.Add(this.listRoles);
			// 
			// tabControl
			// 
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.TabPages.AddRange(new TabPage[] { this.pageRoles, this.pageCompanyAddresses, this.pageVendors });
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// SSAdminMainForm
			// 
			this.ClientSize = new Size(1024, 700);
			this.Controls.Add(this.tabControl);
			this.Name = "SSAdminMainForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Gallevan Administration";
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
