using System;
using System.Linq;
using System.Windows.Forms;
using Gallevan;
using ServiceContracts;

namespace JobManagement
{
    /// <summary>
    /// Lists the jobs of the database and opens a job's layout.
    /// </summary>
    public class JobBrowser : Form
    {
        public delegate void OpenLayoutHandler(Guid jobId);

        public event OpenLayoutHandler OnOpenLayout;

        private readonly DataGridView jobs = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        /// <summary>
        /// Selects the given job, if it is listed.
        /// </summary>
        public JobBrowser(GallevanDBDataContext.ConnectionParameters connection, Guid jobId)
        {
            this.Text = "Gallevan - Jobs";
            this.Icon = WindowsHelper.DefaultWindowIcon;
            Button openLayout = new Button { Text = "Open layout", Dock = DockStyle.Bottom };
            // The selected job's layout opens; with no job selected none does.
            openLayout.Click += (sender, e) => this.jobs.SelectedRows.Cast<DataGridViewRow>().ToList().ForEach(row => this.OnOpenLayout?.Invoke((Guid)row.Cells[0].Value));
            this.Controls.Add(this.jobs);
            this.Controls.Add(openLayout);
            using (GallevanDBDataContext db = new GallevanDBDataContext(connection.ConnectionString))
            {
                this.jobs.DataSource = db.Jobs.Select(job => new { job.JobID, job.ID, job.Description, job.CreationDate }).ToList();
            }
            this.Load += (sender, e) =>
            {
                foreach (DataGridViewRow row in this.jobs.Rows)
                {
                    row.Selected = (Guid)row.Cells[0].Value == jobId;
                }
            };
        }
    }
}
