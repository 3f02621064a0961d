/*
 * Shows vendors in a grid bound through a BindingSource, next to the contacts of the vendor being
 * viewed. SetDatabase copies the database's vendors into a list and binds it through
 * SetVendorSource, which must run before SetVendorIndex has any effect. Entering or validating a
 * cell in the VendorID column sends that row's vendor contacts to the contact control. A context
 * menu removes the current row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using ServiceContracts;
using ClasslibCPP;
using Vendor = GarteLio.GallevanDatabase.Vendor;

namespace JobManagement
{
    public class VendorControl : UserControl
    {
        /// <summary>
        /// Null until SetVendorSource runs; SetVendorIndex does nothing while it is null.
        /// </summary>
        BindingSource vendorBindingSource;

        #region Controls
        /// <summary>
        /// Owns the tool tip, the binding sources and the context menu, and is disposed with the
        /// control.
        /// </summary>
        IContainer components = null;
        GroupBox groupBoxVendors;
        GroupBox groupBoxContacts;
        ToolTip toolTip;
        DataGridView dataGridViewVendors;
        BindingSource bindingSource1;
        BindingSource bindingSource2;
        ContactControl contactControl;
        BindingSource bindingSource3;
        ContextMenuStrip contextMenuStrip;
        ToolStripMenuItem removeLineMenuItem;
        DataGridViewTextBoxColumn textColumn1;
        DataGridViewTextBoxColumn textColumn2;
        DataGridViewComboBoxColumn comboColumn1;
        DataGridViewButtonColumn buttonColumn;
        DataGridViewComboBoxColumn comboColumn2;
        DataGridViewTextBoxColumn textColumn3;
        DataGridViewTextBoxColumn textColumn4;
        DataGridViewTextBoxColumn textColumn5;
        DataGridViewTextBoxColumn textColumn6;
        DataGridViewTextBoxColumn textColumn7;
        DataGridViewTextBoxColumn textColumn8;
        DataGridViewTextBoxColumn textColumn9;
        DataGridViewTextBoxColumn textColumn10;
        DataGridViewTextBoxColumn textColumn11;
        DataGridViewTextBoxColumn textColumn12;
        DataGridViewTextBoxColumn textColumn13;
        DataGridViewTextBoxColumn textColumn14;
        DataGridViewTextBoxColumn textColumn15;
        DataGridViewTextBoxColumn textColumn16;
        #endregion

        public VendorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setter to the vendor source
        /// </summary>
        /// <param name="vendorSource"></param>
        public void SetVendorSource(BindingSource vendorSource)
        {
            // copy off the vendors
            vendorBindingSource = vendorSource;

            // rebind the data source
            dataGridViewVendors.DataSource = vendorBindingSource;
        }

        /// <summary>
        /// Sets vendor index
        /// </summary>
        /// <param name="index"></param>
        public void SetVendorIndex(int index)
        {
            // An unbound grid and negative or out-of-range indices are ignored rather than
            // throwing; for example, index 5 in a 3-row grid leaves the current cell as it is.
            if (vendorBindingSource != null && index >= 0 && index < dataGridViewVendors.RowCount)
                dataGridViewVendors.CurrentCell = dataGridViewVendors.Rows[index].Cells[(int)VendorControlColumn.Vendor];
        }

        public void SetDatabase(GallevanDBDataContext database)
        {
            // The grid lists the database's vendors.
            SetVendorSource(new BindingSource { DataSource = database.Vendors.ToList() });
        }

        /// <summary>
        /// Acts only when no cell is current, placing it on the first row's vendor column; an
        /// existing current cell is left alone.
        /// </summary>
        public void StartAdd()
        {
            // initialize the grid if the grid is empty
            if (dataGridViewVendors.CurrentCell == null)
                dataGridViewVendors.CurrentCell = dataGridViewVendors.Rows[0].Cells[(int)VendorControlColumn.Vendor];
        }

        /// <summary>
        /// A row's default style takes precedence over the grid's default style, so each existing
        /// row is recolored as well as the grid default that new rows inherit.
        /// </summary>
        public void SetAllTextBackgrounds(Color color)
        {
            dataGridViewVendors.DefaultCellStyle.BackColor = color;

            for (int i = 0; i < dataGridViewVendors.RowCount; ++i)
            {
                dataGridViewVendors.Rows[i].DefaultCellStyle.BackColor = color;
            }
        }

        #region Contact Information Tab
        void dataGridViewVendors_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The last row is skipped because, with adding allowed, it is the grid's new-row
            // placeholder with no bound vendor.
            if (e.RowIndex < dataGridViewVendors.RowCount - 1)
            {
                if (dataGridViewVendors.CurrentCell.ColumnIndex == (int)VendorControlColumn.VendorID)
                {
                    Vendor vendor = dataGridViewVendors.Rows[e.RowIndex].DataBoundItem as Vendor;

                    contactControl.ShowContacts(vendor.ListOfContacts, Guid.Empty);
                }
            }
        }

        void dataGridViewVendors_CellValidating(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < dataGridViewVendors.RowCount - 1)
            {
                if (dataGridViewVendors.CurrentCell.ColumnIndex == (int)VendorControlColumn.VendorID)
                {
                    Vendor vendor = dataGridViewVendors.Rows[e.RowIndex].DataBoundItem as Vendor;

                    if (vendor != null)
                        contactControl.ShowContacts(vendor.ListOfContacts, Guid.Empty);
                }
            }
        }

        /// <summary>
        /// Attaching a handler stops the grid from showing its default data-error dialog; the error
        /// is otherwise dropped.
        /// </summary>
        void dataGridViewVendors_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        #endregion

        private void removeLine(object sender, EventArgs e)
        {
            // The uncommitted new row cannot be removed, so it is filtered out along with the case
            // where there is no current row.
            if (dataGridViewVendors.CurrentRow != null && !dataGridViewVendors.CurrentRow.IsNewRow)
                dataGridViewVendors.Rows.RemoveAt(dataGridViewVendors.CurrentRow.Index);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CellValidated is wired to the _CellValidating handler, and the AddRange order sets the
        /// column indices that the VendorControlColumn values address.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBoxVendors = new GroupBox();
            this.groupBoxContacts = new GroupBox();
            this.toolTip = new ToolTip(this.components);
            this.dataGridViewVendors = new DataGridView();
            this.bindingSource1 = new BindingSource(this.components);
            this.bindingSource2 = new BindingSource(this.components);
            this.contactControl = new ContactControl();
            this.bindingSource3 = new BindingSource(this.components);
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.removeLineMenuItem = new ToolStripMenuItem();
            this.textColumn1 = new DataGridViewTextBoxColumn();
            this.textColumn2 = new DataGridViewTextBoxColumn();
            this.comboColumn1 = new DataGridViewComboBoxColumn();
            this.buttonColumn = new DataGridViewButtonColumn();
            this.comboColumn2 = new DataGridViewComboBoxColumn();
            this.textColumn3 = new DataGridViewTextBoxColumn();
            this.textColumn4 = new DataGridViewTextBoxColumn();
            this.textColumn5 = new DataGridViewTextBoxColumn();
            this.textColumn6 = new DataGridViewTextBoxColumn();
            this.textColumn7 = new DataGridViewTextBoxColumn();
            this.textColumn8 = new DataGridViewTextBoxColumn();
            this.textColumn9 = new DataGridViewTextBoxColumn();
            this.textColumn10 = new DataGridViewTextBoxColumn();
            this.textColumn11 = new DataGridViewTextBoxColumn();
            this.textColumn12 = new DataGridViewTextBoxColumn();
            this.textColumn13 = new DataGridViewTextBoxColumn();
            this.textColumn14 = new DataGridViewTextBoxColumn();
            this.textColumn15 = new DataGridViewTextBoxColumn();
            this.textColumn16 = new DataGridViewTextBoxColumn();
            this.SuspendLayout();

            this.dataGridViewVendors.Columns.AddRange(new DataGridViewColumn[] {
                this.textColumn1,
                this.textColumn2,
                this.comboColumn1,
                this.buttonColumn,
                this.comboColumn2,
                this.textColumn3,
                this.textColumn4,
                this.textColumn5,
                this.textColumn6,
                this.textColumn7,
                this.textColumn8,
                this.textColumn9,
                this.textColumn10,
                this.textColumn11,
                this.textColumn12,
                this.textColumn13,
                this.textColumn14,
                this.textColumn15,
                this.textColumn16});
            this.dataGridViewVendors.Dock = DockStyle.Fill;
            this.dataGridViewVendors.ContextMenuStrip = this.contextMenuStrip;
            this.dataGridViewVendors.CellEnter += new DataGridViewCellEventHandler(this.dataGridViewVendors_CellEnter);
            this.dataGridViewVendors.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewVendors_CellValidating);
            this.dataGridViewVendors.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewVendors_DataError);

            this.contextMenuStrip.Items.Add(this.removeLineMenuItem);
            this.removeLineMenuItem.Click += new EventHandler(this.removeLine);

            this.groupBoxVendors.Controls.Add(this.dataGridViewVendors);
            this.contactControl.Dock = DockStyle.Fill;
            this.groupBoxContacts.Controls.Add(this.contactControl);

            this.Controls.Add(this.groupBoxVendors);
            this.Controls.Add(this.groupBoxContacts);
            this.ResumeLayout(false);
        }
    }
}
