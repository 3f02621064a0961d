using System.Windows.Forms;

namespace JobManagement
{
    partial class CustomerInfo
    {
        /// <summary>
        /// The plainest layout of the control: the contact above, the program and job name below,
        /// the browse and clear buttons at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.customerBindingSource = new BindingSource(this.components);
            this.jobBindingSource = new BindingSource(this.components);
            this.InfoToolTips = new ToolTip(this.components);
            this.MainTable = new TableLayoutPanel();
            this.ctlContact = new ContactControl();
            this.lblProgram = new Label();
            this.tb_Program = new TextBox();
            this.lblJobName = new Label();
            this.tb_JobName = new TextBox();
            this.ButtonFlowPanel = new FlowLayoutPanel();
            this.BrowserButton = new Button();
            this.ClearButtonPanel = new Panel();
            this.ClearButton = new Button();
            this.SuspendLayout();

            this.ctlContact.Dock = DockStyle.Fill;
            this.ctlContact.Name = "ctlContact";
            this.lblProgram.Text = "Program";
            this.tb_Program.Dock = DockStyle.Fill;
            this.tb_Program.TextChanged += this.Field_Changed;
            this.lblJobName.Text = "Job Name";
            this.tb_JobName.Dock = DockStyle.Fill;
            this.tb_JobName.TextChanged += this.Field_Changed;
            this.BrowserButton.Text = "New";
            this.InfoToolTips.SetToolTip(this.BrowserButton, "Enter a new customer");
            this.BrowserButton.Click += this.BrowserButton_Click;
            this.ClearButton.Text = "Clear";
            this.ClearButton.Click += this.ClearButton_Click;
            this.ClearButtonPanel.AutoSize = true;
            this.ClearButtonPanel.Controls.Add(this.ClearButton);
            this.ButtonFlowPanel.AutoSize = true;
            this.ButtonFlowPanel.Dock = DockStyle.Fill;
            this.ButtonFlowPanel.Controls.Add(this.BrowserButton);
            this.ButtonFlowPanel.Controls.Add(this.ClearButtonPanel);

            this.MainTable.ColumnCount = 2;
            this.MainTable.Dock = DockStyle.Fill;
            this.MainTable.Controls.Add(this.ctlContact, 0, 0);
            this.MainTable.SetColumnSpan(this.ctlContact, 2);
            this.MainTable.Controls.Add(this.lblProgram, 0, 1);
            this.MainTable.Controls.Add(this.tb_Program, 1, 1);
            this.MainTable.Controls.Add(this.lblJobName, 0, 2);
            this.MainTable.Controls.Add(this.tb_JobName, 1, 2);
            this.MainTable.Controls.Add(this.ButtonFlowPanel, 0, 3);
            this.MainTable.SetColumnSpan(this.ButtonFlowPanel, 2);

            this.Controls.Add(this.MainTable);
            this.Name = "CustomerInfo";
            this.ResumeLayout(false);
        }
    }
}
