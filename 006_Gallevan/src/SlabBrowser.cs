using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ServiceContracts;

namespace Gallevan
{
    /// <summary>
    /// Lists the slabs of the database. Chosen slabs go to a layout; the layouts themselves open
    /// from the job browser.
    /// </summary>
    public class SlabBrowser : Form
    {
        public delegate void SaveSlabsToLayout(string[] slabFiles);

        public delegate void OpenLayoutHandler(Guid jobId);

        public event OpenLayoutHandler OnOpenLayout;

        private readonly SaveSlabsToLayout saveSlabs;
        private readonly DataGridView slabs = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public SlabBrowser(GallevanDBDataContext.ConnectionParameters connection, bool multiSelect, List<string> selectedSlabs, SaveSlabsToLayout saveSlabs, NWDSecurity.Security security, bool readOnly, List<string> hiddenColumns, string filter)
        {
            this.saveSlabs = saveSlabs;
            this.Text = "Gallevan - " + Gallevan.Properties.Resources.Browser_mode;
            this.Icon = WindowsHelper.DefaultWindowIcon;
            this.slabs.MultiSelect = multiSelect;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            Button toLayout = new Button { Text = "Save to layout", AutoSize = true };
            toLayout.Click += (sender, e) => this.saveSlabs(this.slabs.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value.ToString()).ToArray());
            Button openLayout = new Button { Text = "Open layout", AutoSize = true };
            // No job is preselected: the job browser opens on all jobs.
            openLayout.Click += (sender, e) => this.OnOpenLayout?.Invoke(Guid.Empty);
            buttons.Controls.Add(toLayout);
            buttons.Controls.Add(openLayout);
            this.Controls.Add(this.slabs);
            this.Controls.Add(buttons);
            using (GallevanDBDataContext db = new GallevanDBDataContext(connection.ConnectionString))
            {
                this.slabs.DataSource = db.Slabs.Select(slab => new { slab.SlabID, slab.Name }).ToList();
            }
        }

        /// <summary>
        /// Shows the browser in front, once the splash has closed.
        /// </summary>
        public void ShowMainWindow()
        {
            this.Activate();
        }
    }
}
