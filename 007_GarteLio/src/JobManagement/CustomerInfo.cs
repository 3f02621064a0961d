/*
 * A user control that shows a customer's contact and the job name and program text boxes through
 * its own binding sources, driven by its host through SetDatabase, SetCustomerSource, StartAdd and
 * ReadOnly. It raises CustomerCleared when its Clear button is pressed and relays its fields'
 * change events as FieldChanged, so the host can react without reaching into the child controls.
 * Editing is switched by enabling or disabling the contact control, and ReadOnly reads that state
 * back.
 */
using GarteLio.GallevanDatabase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JobManagement
{
    public partial class CustomerInfo : UserControl
    {
        #region -- Intialization -----


        /// <summary>
        /// ConnectParameters stays null until a host calls SetDatabase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomerInfo()
        {
            this.components = null;
            this.InitializeComponent();
            this.ConnectParameters = null;
        }
        #endregion
        #region -- Events -----
        /// <summary>
        /// Raised with no arguments when Clear is pressed; nothing happens if no handler is
        /// attached.
        /// </summary>
        public event CustomerInfo.OnCustomerClear CustomerCleared;
        /// <summary>
        /// Hides the panel and disables the Clear button together; the getter reports only the
        /// panel's visibility.
        /// </summary>
        public bool ShowClearButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this.ClearButtonPanel.Visible;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ClearButtonPanel.Visible = value;
                this.ClearButton.Enabled = value;
            }
        }

        public event CustomerInfo.OnFieldChanged FieldChanged;

        /// <summary>
        /// Forwards a child field's change with its original sender, so handlers can tell which
        /// field changed; skipped when no handler is attached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Field_Changed(object sender, EventArgs e)
        {
            if (this.FieldChanged == null)
                return;
            this.FieldChanged(sender, e);
        }
        #endregion
        #region -- Routines --------


        /// <summary>
        /// Takes only the other source's current DataSource object; if that source later gets a new
        /// DataSource, this control keeps the old one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCustomerSource(BindingSource customerSource)
        {
            this.customerBindingSource.DataSource = customerSource.DataSource;
        }

        /// <summary>
        /// Drops the sender and arguments, since the OnCustomerClear delegate takes none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCustomerCleared(object sender, EventArgs a)
        {
            if (this.CustomerCleared == null)
                return;
            this.CustomerCleared();
        }

        /// <summary>
        /// Read-only means the contact control is disabled. Control.Enabled reads false while a
        /// parent is disabled, so the getter also returns true while the host form has disabled
        /// itself, for example during a job add.
        /// </summary>
        public bool ReadOnly
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => !this.ctlContact.Enabled;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ctlContact.Enabled = !value;
            }
        }

        /// <summary>
        /// Write-only; unlike ShowBrowserButton it does not change visibility.
        /// </summary>
        public bool BrowserButtonEnabled { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => this.BrowserButton.Enabled = value; }

        public bool ShowBrowserButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this.BrowserButton.Visible;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.BrowserButton.Visible = value;
                this.BrowserButton.Enabled = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetDatabase(ConnectionParameters database) => this.ConnectParameters = database;

        /// <summary>
        /// Unlocks the job name box and the contact control for a new entry; the program box keeps
        /// its current state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartAdd()
        {
            this.tb_JobName.ReadOnly = false;
            this.ReadOnly = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetAllTextBackgrounds(Color color)
        {
            this.tb_Program.BackColor = color;
            this.tb_JobName.BackColor = color;
        }
        /// <summary>
        /// Makes both job text boxes follow ReadOnly; it returns early if the designer controls do
        /// not exist yet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetupDisplayOfJob()
        {
            if (this.jobBindingSource == null || this.tb_JobName == null)
            {
                return;
            }

            this.tb_JobName.ReadOnly = this.ReadOnly;
            this.tb_Program.ReadOnly = this.ReadOnly;
        }

        public event CustomerInfo.CustomerSlectedHandler OnCustomerSlected;


        #endregion
        #region -- Fields --


        /// <summary>
        /// Unlocks editing and binds a new, empty Customer in place of whatever was shown; no
        /// CustomerID is set here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BrowserButton_Click(object sender, EventArgs e)
        {
            this.ReadOnly = false;
            this.customerBindingSource.DataSource = new Customer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearButton_Click(object sender, EventArgs e) => this.OnCustomerCleared(sender, e);


        public delegate void OnCustomerClear();

        public delegate void OnFieldChanged(object sender, EventArgs e);

        public delegate void CustomerSlectedHandler(object sender);

        /// <summary>
        /// Null until SetDatabase is called.
        /// </summary>
        private ConnectionParameters ConnectParameters;
        private BindingSource customerBindingSource;
        private IContainer components;
        private Button BrowserButton;
        private ToolTip InfoToolTips;
        private BindingSource jobBindingSource;
        private ContactControl ctlContact;
        private Label lblProgram;
        private TextBox tb_Program;
        private Label lblJobName;
        private TextBox tb_JobName;
        private FlowLayoutPanel ButtonFlowPanel;
        private TableLayoutPanel MainTable;
        private Panel ClearButtonPanel;
        private Button ClearButton;
        #endregion
    }
}
