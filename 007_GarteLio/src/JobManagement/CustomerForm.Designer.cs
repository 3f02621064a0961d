using System.Windows.Forms;

namespace JobManagement
{
    partial class CustomerForm
    {
        /// <summary>
        /// The plainest layout of the dialog: the customer list and details above, the job list
        /// beside them and the buttons below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainTable = new TableLayoutPanel();
            this.InfoTable = new TableLayoutPanel();
            this.CustomersGroupBox = new GroupBox();
            this.CustomerListBox = new ListBox();
            this.SearchingGroupBox = new GroupBox();
            this.lblSelectedCustomer = new Label();
            this.ctlCustomerInfo = new CustomerInfo();
            this.JobsGroupBox = new GroupBox();
            this.JobPanel = new Panel();
            this.JobListBox = new ListBox();
            this.MainButtonTable = new TableLayoutPanel();
            this.LeftSideButtonsTable = new TableLayoutPanel();
            this.RightSideButtonsTable = new TableLayoutPanel();
            this.SearchCustomersbutton = new Button();
            this.ShowAllCustomersButton = new Button();
            this.NewCustomerButton = new Button();
            this.OpenButton = new Button();
            this.EditButton = new Button();
            this.SelectButton = new Button();
            this.btnCancel = new Button();
            this.ButtonHolder = new Panel();
            this.ExitButton = new Button();
            this.FormToolTips = new ToolTip(this.components);
            this.SCMtimer = new Timer(this.components);
            this.jobBindingSource = new BindingSource(this.components);
            this.customerBindingSource = new BindingSource(this.components);
            this.customerBindingSource2 = new BindingSource(this.components);
            this.SuspendLayout();

            this.CustomerListBox.Dock = DockStyle.Fill;
            this.CustomerListBox.Name = "CustomerListBox";
            this.CustomerListBox.SelectedIndexChanged += this.CustomerListBox_SelectedIndexChanged;
            this.CustomersGroupBox.Controls.Add(this.CustomerListBox);
            this.CustomersGroupBox.Dock = DockStyle.Fill;
            this.CustomersGroupBox.Text = "Customers";
            this.lblSelectedCustomer.Dock = DockStyle.Top;
            this.lblSelectedCustomer.Name = "lblSelectedCustomer";
            this.ctlCustomerInfo.Dock = DockStyle.Fill;
            this.ctlCustomerInfo.Name = "ctlCustomerInfo";
            this.SearchingGroupBox.Controls.Add(this.ctlCustomerInfo);
            this.SearchingGroupBox.Controls.Add(this.lblSelectedCustomer);
            this.SearchingGroupBox.Dock = DockStyle.Fill;
            this.SearchingGroupBox.Text = "Customer";
            this.InfoTable.ColumnCount = 2;
            this.InfoTable.Dock = DockStyle.Fill;
            this.InfoTable.Controls.Add(this.CustomersGroupBox, 0, 0);
            this.InfoTable.Controls.Add(this.SearchingGroupBox, 1, 0);

            this.JobListBox.DataSource = this.jobBindingSource;
            this.JobListBox.DisplayMember = "DetailsString";
            this.JobListBox.Dock = DockStyle.Fill;
            this.JobListBox.Name = "JobListBox";
            this.JobPanel.Controls.Add(this.JobListBox);
            this.JobPanel.Dock = DockStyle.Fill;
            this.JobsGroupBox.Controls.Add(this.JobPanel);
            this.JobsGroupBox.Dock = DockStyle.Fill;
            this.JobsGroupBox.Text = "Jobs";

            this.SearchCustomersbutton.Text = "Search";
            this.SearchCustomersbutton.Click += this.SearchCustomersbutton_Click;
            this.ShowAllCustomersButton.Text = "Show All";
            this.ShowAllCustomersButton.Click += this.ShowAllCustomersButton_Click;
            this.NewCustomerButton.Text = "New";
            this.NewCustomerButton.Click += this.NewCustomerButton_CheckedChanged;
            this.NewCustomerButton.Click += this.AddButton_CheckedChanged;
            this.LeftSideButtonsTable.ColumnCount = 3;
            this.LeftSideButtonsTable.Dock = DockStyle.Fill;
            this.LeftSideButtonsTable.Controls.Add(this.SearchCustomersbutton, 0, 0);
            this.LeftSideButtonsTable.Controls.Add(this.ShowAllCustomersButton, 1, 0);
            this.LeftSideButtonsTable.Controls.Add(this.NewCustomerButton, 2, 0);

            this.OpenButton.Text = "Open";
            this.OpenButton.Click += this.SelectButton_Click;
            this.EditButton.Text = "Edit";
            this.EditButton.Click += this.EditButton_Click;
            this.SelectButton.Text = "Select";
            this.SelectButton.Click += this.SelectButton_Click;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += this.SaveToDataBaseCancelButton_Click;
            this.RightSideButtonsTable.ColumnCount = 4;
            this.RightSideButtonsTable.Dock = DockStyle.Fill;
            this.RightSideButtonsTable.Controls.Add(this.OpenButton, 0, 0);
            this.RightSideButtonsTable.Controls.Add(this.EditButton, 1, 0);
            this.RightSideButtonsTable.Controls.Add(this.SelectButton, 2, 0);
            this.RightSideButtonsTable.Controls.Add(this.btnCancel, 3, 0);

            this.ExitButton.Visible = false;
            this.ButtonHolder.Controls.Add(this.ExitButton);
            this.MainButtonTable.ColumnCount = 2;
            this.MainButtonTable.Dock = DockStyle.Fill;
            this.MainButtonTable.Controls.Add(this.LeftSideButtonsTable, 0, 0);
            this.MainButtonTable.Controls.Add(this.RightSideButtonsTable, 1, 0);

            this.MainTable.ColumnCount = 1;
            this.MainTable.RowCount = 3;
            this.MainTable.Dock = DockStyle.Fill;
            this.MainTable.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            this.MainTable.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.MainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.MainTable.Controls.Add(this.InfoTable, 0, 0);
            this.MainTable.Controls.Add(this.JobsGroupBox, 0, 1);
            this.MainTable.Controls.Add(this.MainButtonTable, 0, 2);

            this.AcceptButton = this.SelectButton;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 520);
            this.Controls.Add(this.MainTable);
            this.Controls.Add(this.ButtonHolder);
            this.Name = "CustomerForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Customers";
            this.ResumeLayout(false);
        }
    }
}
