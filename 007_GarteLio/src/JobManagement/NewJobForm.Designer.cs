using System.Windows.Forms;

namespace JobManagement
{
    partial class NewJobForm
    {
        /// <summary>
        /// The plainest layout of the dialog: the job number and the description, and OK below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainTable = new TableLayoutPanel();
            this.lblJobID = new Label();
            this.tbJobInfo = new TextBox();
            this.lblDescription = new Label();
            this.tbJobDescription = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();

            this.tbJobInfo.Text = "Job";
            this.tbJobInfo.ReadOnly = true;
            this.tbJobInfo.BorderStyle = BorderStyle.None;
            this.lblJobID.AutoSize = true;
            this.lblDescription.Text = "Description";
            this.tbJobDescription.Dock = DockStyle.Fill;
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Click += this.btnOK_Click;

            this.MainTable.ColumnCount = 2;
            this.MainTable.Dock = DockStyle.Fill;
            this.MainTable.Controls.Add(this.tbJobInfo, 0, 0);
            this.MainTable.Controls.Add(this.lblJobID, 1, 0);
            this.MainTable.Controls.Add(this.lblDescription, 0, 1);
            this.MainTable.Controls.Add(this.tbJobDescription, 1, 1);
            this.MainTable.Controls.Add(this.btnOK, 1, 2);

            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(360, 110);
            this.Controls.Add(this.MainTable);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "NewJobForm";
            this.ResumeLayout(false);
        }
    }
}
