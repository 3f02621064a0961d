/*
 * Lets the user list customers from the database, narrow that list by ID prefix, pick one to see
 * its jobs, or start a new customer. It closes with a DialogResult: OK after a pick or a job add
 * or edit, Retry from the search button, Cancel from the cancel button. Show All reads the
 * customers into a cached list, and the ID search filters that list without going back to the
 * database. SetWorkingMode enables buttons by mode, then CustomerForm_Refreshed resets them from
 * HaveJobs and CustomerSelected, so the order of those calls decides the final state.
 */
using FENDETO;
using PelleVio;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace JobManagement
{
    public partial class CustomerForm : Form
    {
        #region -- Initialization -----

        /// <summary>
        /// Where the form was opened from; the constructor checks only for HomeScreen, which labels
        /// the cancel button Close instead of Cancel.
        /// </summary>
        public enum FromWhere { HomeScreen, JobBrowserForm, JobSaveForm }
        /// <summary>
        /// Set when a customer is taken from the list; while true, CustomerForm_Refreshed enables
        /// all three list buttons, and a clear in the details reloads the full list.
        /// </summary>
        private bool CustomerSelected;
        /// <summary>
        /// True when the selected customer has at least one job; it decides whether Open and Edit
        /// are enabled.
        /// </summary>
        private bool HaveJobs;

        /// <summary>
        /// Starts the form in Show All mode with no customers loaded; the list stays empty until a
        /// Show All reads the database. The first CustomerForm_Refreshed runs while EventsNowActive
        /// is false, so a CustomerCleared raised before that point is ignored; once the flag is
        /// set, the refresh runs again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomerForm(CustomerForm.FromWhere calledFrom, ConnectionParameters connParameters, bool stayOpenOnAdd = false)
        {
            this.InitializeComponent();
            this.myCurrentMode = CurrentMode.ShowAllCustomers;
            this.btnCancel.Text = calledFrom == CustomerForm.FromWhere.HomeScreen ? ClassLib.Properties.Close : ClassLib.Properties.Cancel;
            this.ctlCustomerInfo.SetDatabase(connParameters);
            this.connection = connParameters;
            // Handed out by reference through JobItemsToOpen, so the caller works on this same
            // list instance.
            this.JobGUIDsToOpen = new List<Guid>();
            this.StayOpenOnAdd = stayOpenOnAdd;

            // Routed through BOE_CustomerCleared, which does nothing until EventsNowActive is set
            // below.
            this.ctlCustomerInfo.CustomerCleared += this.BOE_CustomerCleared;

            this.CustomerForm_Refreshed();

            this.BackColor = Options.FormBackColor;

            this.EventsNowActive = true;
            this.CustomerForm_Refreshed();
        }
        #endregion
        #region -- Routines -----

        /// <summary>
        /// Switches off the Search, Show All or New button that matches the current action and
        /// switches the others on; DeleteCustomer turns all three off, and NewCustomer leaves only
        /// Show All usable. A later CustomerForm_Refreshed call resets the same buttons, so any
        /// caller that refreshes afterwards ends up with the refresh's state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetWorkingMode(CustomerForm.CurrentMode mode)
        {
            this.myCurrentMode = mode;
            switch (mode)
            {
                case CurrentMode.CustomerSelected:
                    this.SearchCustomersbutton.Enabled = false;
                    this.ShowAllCustomersButton.Enabled = true;
                    this.NewCustomerButton.Enabled = true;
                    break;
                case CurrentMode.Search:
                    this.SearchCustomersbutton.Enabled = false;
                    this.ShowAllCustomersButton.Enabled = true;
                    this.NewCustomerButton.Enabled = true;
                    break;
                case CurrentMode.ShowAllCustomers:
                    this.SearchCustomersbutton.Enabled = true;
                    this.ShowAllCustomersButton.Enabled = false;
                    this.NewCustomerButton.Enabled = true;
                    break;
                case CurrentMode.NewCustomer:
                    this.SearchCustomersbutton.Enabled = false;
                    this.ShowAllCustomersButton.Enabled = true;
                    this.NewCustomerButton.Enabled = false;
                    break;
                case CurrentMode.DeleteCustomer:
                    this.SearchCustomersbutton.Enabled = false;
                    this.ShowAllCustomersButton.Enabled = false;
                    this.NewCustomerButton.Enabled = false;
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EditButton_Click(object sender, EventArgs e)
        {
            // Opens the customer picked in the list for editing in the details.
            if (this.CustomerListBox.SelectedItem is QueriedCustomer queried)
            {
                this.CurrentCustomer = queried.Customer;
                this.CustomerSelected = true;
            }
            // Unlocks the details even when the list selection is not a QueriedCustomer; the
            // customer already bound is then the one edited.
            this.ctlCustomerInfo.ReadOnly = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddButton_Click(object sender, EventArgs e)
        {
            // Makes controls bound to customerBindingSource reread the current item, so they show
            // its values as they now stand.
            this.customerBindingSource.ResetCurrentItem();
        }
        #endregion
        #region -- Events -----

        /// <summary>
        /// The getter returns the binding source's current item, or null when that item is not a
        /// Customer. The setter replaces the whole DataSource with the one customer, so every
        /// control bound to customerBindingSource switches to it.
        /// </summary>
        public Customer CurrentCustomer
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this.customerBindingSource.Current as Customer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => this.customerBindingSource.DataSource = value;
        }

        /// <summary>
        /// Refreshes the buttons when the details control reports a clear, but only after the
        /// constructor has finished its setup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BOE_CustomerCleared()
        {
            if (this.EventsNowActive)
                this.CustomerForm_Refreshed();
        }

        /// <summary>
        /// Closes with OK; CurrentCustomer still holds the customer that was picked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns the list itself, not a copy; the constructor creates it empty.
        /// </summary>
        public List<Guid> JobItemsToOpen => this.JobGUIDsToOpen;

        /// <summary>
        /// Enables Open and Edit for a customer with jobs or for a new one. The
        /// CustomerForm_Refreshed call right after sets both again from HaveJobs alone, and that
        /// setting is what remains.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobRefreshed(object sender, EventArgs e)
        {
            if (this.HaveJobs || this.NewCustomer)
                this.OpenButton.Enabled = this.EditButton.Enabled = true;
            else
                this.OpenButton.Enabled = this.EditButton.Enabled = false;
            this.CustomerForm_Refreshed();
        }

        /// <summary>
        /// Re-enables the form that Job_JobAdding disabled. Unless StayOpenOnAdd was passed to the
        /// constructor, the form closes with OK; otherwise it stays open and refreshes its buttons
        /// for the next add.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobAdded(object sender, EventArgs e)
        {
            base.Enabled = true;
            if (!this.StayOpenOnAdd)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                this.CustomerForm_Refreshed();
        }

        /// <summary>
        /// Disables the whole form while a job is edited, so no other customer can be picked;
        /// Job_JobEdited turns it back on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobEditing(object sender, AddingNewEventArgs e) => base.Enabled = false;

        /// <summary>
        /// Ends the lock set by Job_JobEditing and closes with OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobEdited(object sender, EventArgs e)
        {
            base.Enabled = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_BrowserJobSelected(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Raises Click on Show All and then on New, which reloads the customer list. PerformClick
        /// does nothing while its button is disabled, and the Show All click leaves New enabled for
        /// the second call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void JobBrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.ShowAllCustomersButton.PerformClick();
            this.NewCustomerButton.PerformClick();
        }

        /// <summary>
        /// Reloads every customer from the database and lists them, then resets the buttons. After
        /// CustomerForm_Refreshed, Show All stays enabled only if a customer is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowAllCustomersButton_Click(object sender, EventArgs e)
        {
            this.myCurrentMode = CurrentMode.ShowAllCustomers;
            this.SetWorkingMode(this.myCurrentMode);
            this.ShowAllCustomersButton_CheckedChanged(sender, e);
            this.CustomerForm_Refreshed();
        }

        /// <summary>
        /// Closes with Retry and does no searching here; what a Retry leads to is up to the code
        /// that opened the form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SearchCustomersbutton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Retry;
            base.Close();
        }

        /// <summary>
        /// Switches to NewCustomer mode, leaving only Show All usable among the three list buttons;
        /// it creates no customer, which AddButton_CheckedChanged does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NewCustomerButton_CheckedChanged(object sender, EventArgs e)
        {
            this.myCurrentMode = CurrentMode.NewCustomer;
            this.SetWorkingMode(this.myCurrentMode);
        }
        #endregion
        #region -- Fields -----


        #endregion
        /// <summary>
        /// After a clear in the details, the full list is reloaded if a customer was selected. The
        /// flag is then dropped and the buttons are set for CustomerSelected mode: Search off, Show
        /// All and New on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ctlCustomerInfo_CustomerCleared()
        {
            if (this.CustomerSelected)
                this.ShowAllCustomersButton.PerformClick();
            this.CustomerSelected = false;
            this.SetWorkingMode(CurrentMode.CustomerSelected);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveToDataBaseCancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resets the list buttons to the Show All pattern (Search and New on, Show All off),
        /// enables Open and Edit only when the selected customer has jobs, and turns all three list
        /// buttons on when a customer is selected. For example, a selected customer with no jobs
        /// gives Search, Show All and New on, Open and Edit off. It ignores myCurrentMode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CustomerForm_Refreshed()
        {
            this.SearchCustomersbutton.Enabled = true;
            this.ShowAllCustomersButton.Enabled = false;
            this.NewCustomerButton.Enabled = true;
            if (this.HaveJobs)
            {
                this.OpenButton.Enabled = true;
                this.EditButton.Enabled = true;
            }
            else
            {
                this.OpenButton.Enabled = false;
                this.EditButton.Enabled = false;
            }
            if (this.CustomerSelected)
            {
                this.SearchCustomersbutton.Enabled = true;
                this.ShowAllCustomersButton.Enabled = true;
                this.NewCustomerButton.Enabled = true;
            }
        }

        /// <summary>
        /// Disables the form while a job is being added; Job_JobAdded turns it back on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobAdding(object sender, AddingNewEventArgs e) => base.Enabled = false;
        /// <summary>
        /// Forwards to Job_JobAdded with the same sender and arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void JobAdded(object sender, EventArgs e) => this.Job_JobAdded(sender, e);
        /// <summary>
        /// Lets a caller with no sender raise the adding step, passing this form as the sender.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Job_JobAdding(AddingNewEventArgs e) => this.Job_JobAdding(this, e);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SearchCustomersbutton_CheckedChanged(object sender, EventArgs e)
        {
            // Lists the customers read last whose ID starts with the ID typed for the current
            // customer.
            this.SetWorkingMode(CurrentMode.Search);
            // With no current customer the prefix is empty, and every customer with a non-null ID
            // matches, because StartsWith is true for an empty string. Typing "ab" matches "AB12"
            // and "abc" but not "xab".
            string id = this.CurrentCustomer?.ID ?? "";
            // Only the list read by the last Show All is searched, so before any Show All the
            // result is empty.
            this.ShowCustomers(this.cmdListOfCustomers.Where(customer => customer.ID != null && customer.ID.StartsWith(id, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// The customer picked in the list becomes the current one, with its jobs listed.
        /// </summary>
        private void CustomerListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing or refilling the list can leave nothing selected; the check then fails, and
            // the previous customer, jobs and flags stay as they were.
            if (this.CustomerListBox.SelectedItem is QueriedCustomer queried)
            {
                this.CurrentCustomer = queried.Customer;
                this.CustomerSelected = true;
                // Binds the job list to this customer's jobs; HaveJobs follows from their count,
                // so zero jobs disables Open and Edit in the refresh below.
                this.jobBindingSource.DataSource = queried.Customer.JobListForBinding;
                this.HaveJobs = queried.Customer.JobListForBinding.Length > 0;
                // SetWorkingMode turns Search off, but the refresh after it turns all three list
                // buttons on, since CustomerSelected is now true.
                this.SetWorkingMode(CurrentMode.CustomerSelected);
                this.CustomerForm_Refreshed();
            }
        }

        /// <summary>
        /// Lists the customers as "Last, First" of their contacts.
        /// </summary>
        private void ShowCustomers(IEnumerable<Customer> customers)
        {
            // Empties the list first, so the ListBox shows only the customers passed in.
            this.CustomerListBox.Items.Clear();
            foreach (Customer customer in customers)
            {
                // A customer without contact info gets null names, which QueriedCustomer.ToString
                // joins to a bare ", ".
                this.CustomerListBox.Items.Add(new QueriedCustomer { Customer = customer, First = customer.ContactInfo?.ShipToFirst, Last = customer.ContactInfo?.ShipToLast });
            }
        }
        /// <summary>
        /// Uses a new data context that is disposed before the list is shown. LoadWith makes LINQ
        /// to SQL fetch each customer's ContactInfo in the same query, so ShowCustomers can read it
        /// after the context is gone. The options are set before the query because a DataContext
        /// accepts LoadOptions only then, and ToList runs the query inside the using block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowAllCustomersButton_CheckedChanged(object sender, EventArgs e)
        {
            // Reads every customer, with its contact, from the database.
            using (ServiceContracts.GallevanDBDataContext db = new ServiceContracts.GallevanDBDataContext(this.connection.Connection.ConnectionString))
            {
                DataLoadOptions options = new DataLoadOptions();
                options.LoadWith<Customer>(customer => customer.ContactInfo);
                db.LoadOptions = options;
                // Replaces the cached list that the ID search filters.
                this.cmdListOfCustomers = db.Customers.ToList();
            }
            this.ShowCustomers(this.cmdListOfCustomers);
        }
        /// <summary>
        /// The flags mark the form as adding, the buttons switch to NewCustomer mode, a blank
        /// customer with a fresh GUID becomes the bound item, and the details control is unlocked
        /// for typing. Nothing is written to the database here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddButton_CheckedChanged(object sender, EventArgs e)
        {
            // A new, blank customer to fill in.
            this.isAdd = true;
            this.NewCustomer = true;
            this.SetWorkingMode(CurrentMode.NewCustomer);
            this.CurrentCustomer = new Customer { CustomerID = Guid.NewGuid() };
            this.ctlCustomerInfo.StartAdd();
        }

        /// <summary>
        /// Wraps a customer for the list box and carries the contact's ship-to first and last
        /// names, which ToString shows as "Last, First"; Smith and Ann give "Smith, Ann".
        /// </summary>
        public class QueriedCustomer
        {
            private Customer customer;
            private string first;
            private string last;

            public Customer Customer
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => this.customer;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set => this.customer = value;
            }

            public string First
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => this.first;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set => this.first = value;
            }

            public string Last
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => this.last;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set => this.last = value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return this.Last + ", " + this.First;
            }
        }
        /// <summary>
        /// Modes for SetWorkingMode; each mode sets which of the Search, Show All and New buttons
        /// are enabled.
        /// </summary>
        public enum CurrentMode
        {
            CustomerSelected,
            Search,
            ShowAllCustomers,
            NewCustomer,
            DeleteCustomer,
        }
        /// <summary>
        /// False while the constructor runs, which keeps BOE_CustomerCleared from refreshing until
        /// setup ends.
        /// </summary>
        private bool EventsNowActive;
        private bool isAdd;
        private string EditButtonRText;
        private string EditButtonEText;
        private string AddButtonRText;
        private string AddButtonEText;
        /// <summary>
        /// Customers from the last Show All, filtered by the ID search; empty until the first load.
        /// </summary>
        private List<GarteLio.GallevanDatabase.Customer> cmdListOfCustomers = new List<GarteLio.GallevanDatabase.Customer>();
        private ConnectionParameters connection;
        /// <summary>
        /// Set once a new customer is started; Job_JobRefreshed then enables Open and Edit even
        /// when there are no jobs.
        /// </summary>
        private bool NewCustomer;
        private PelleVio.SQLUtils.Permissions cmdPermissions;
        /// <summary>
        /// The mode last set by SetWorkingMode or by the button handlers.
        /// </summary>
        private CustomerForm.CurrentMode myCurrentMode;
        private List<Guid> JobGUIDsToOpen;
        /// <summary>
        /// When true, a job add refreshes the form instead of closing it.
        /// </summary>
        private bool StayOpenOnAdd;
        private IContainer components;
        private CustomerInfo ctlCustomerInfo;
        private GroupBox CustomersGroupBox;
        private GroupBox JobsGroupBox;
        private ListBox JobListBox;
        private TableLayoutPanel MainTable;
        private TableLayoutPanel InfoTable;
        private GroupBox SearchingGroupBox;
        private ListBox CustomerListBox;
        private Label lblSelectedCustomer;
        private Button SearchCustomersbutton;
        private ToolTip FormToolTips;
        private Button ShowAllCustomersButton;
        private Button NewCustomerButton;
        private Button SelectButton;
        private Button btnCancel;
        private Timer SCMtimer;
        private Panel ButtonHolder;
        private Button ExitButton;
        private BindingSource jobBindingSource;
        private BindingSource customerBindingSource2;
        private BindingSource customerBindingSource;
        private CustomerInfo CurrentCustomerInfo;
        private TableLayoutPanel RightSideButtonsTable;
        private TableLayoutPanel LeftSideButtonsTable;
        private Button OpenButton;
        private Button EditButton;
        private TableLayoutPanel MainButtonTable;
        private Panel JobPanel;
    }
}
