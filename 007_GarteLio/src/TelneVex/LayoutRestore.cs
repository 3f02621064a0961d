/*
 * Dialog for choosing a stored layout to restore. The constructor fills a read-only grid with job
 * id, item id, created date and updated date for every CTD_LayoutJobItems row, provided the table
 * has at least one row. On Load the grid is sorted by UpdatedOn, newest first, and the top row is
 * selected. Double-clicking a cell takes the job id from the row's first cell when it holds a
 * Guid, and closes the dialog with OK. Cancel closes it with Cancel.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ServiceContracts;

#endregion

namespace TelneVex
{
    public class LayoutRestore : Form
    {
        #region Nested type: CellValue

        private class CellValue
        {
            #region Properties

            public string Description { get; set; }

            public Guid JobItemID { get; set; }

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Keeps its default value unless a double-clicked row's first cell holds a Guid.
        /// </summary>
        private Guid _jobID;

        private IContainer components = null;

        private DataGridView _dataGridViewJobItem;

        private Button _buttonCancel;

        #endregion

        #region Properties

        public Guid JobID
        {
            get { return _jobID; }
        }

        #endregion

        #region Constructors and Destructors

        public LayoutRestore(GallevanDBDataContext database)
          {
            InitializeComponent();

            // Last Arrangement
            var lastArrangement = database.CTD_LayoutJobItems.OrderByDescending(e => e.UpdatedOn).FirstOrDefault();
     
            // The newest row only serves as an emptiness check. With no rows, the grid keeps no
            // rows and Load returns early.
            if (lastArrangement != null)
            {
                _dataGridViewJobItem.SuspendLayout();
                // Layout is suspended while rows are cleared and re-added, then resumed once after
                // the loop.
                _dataGridViewJobItem.Rows.Clear();                

                foreach (var arrangement in database.CTD_LayoutJobItems)
                {

                    // The value order matches the columns added in InitializeComponent: JobID,
                    // ItemID, CreatedOn, UpdatedOn.
                    _dataGridViewJobItem.Rows.Add(new object[] { arrangement.GX_JobID, arrangement.GX_ItemID, arrangement.CreatedOn, arrangement.UpdatedOn });
                } 
                _dataGridViewJobItem.ResumeLayout();
            }
        }

        #endregion

        #region Methods

        private void _dataGridViewNames_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            // A row index of -1 means the header was double-clicked, which selects nothing.
            if (dataGridView == null || e.RowIndex < 0)
            {
                return;
            }

            // Get the id of the selected job (the first cell of the row) to return with the dialogs OK event.
            var jobID = dataGridView.Rows[e.RowIndex].Cells[0].Value;
            if (jobID is Guid)
            {
                _jobID = (Guid)jobID;
            }

            // Set even when the cell is not a Guid; in that case JobID keeps its previous value.
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The newest arrangement comes first and is selected.
        /// </summary>
        private void LayoutControl_Load(object sender, EventArgs e)
        {
            if (_dataGridViewJobItem.Rows.Count == 0)
            {
                return;
            }
            // Looks up the column by the name "UpdatedOn" given in InitializeComponent, so
            // renaming that column would break this lookup.
            _dataGridViewJobItem.Sort(_dataGridViewJobItem.Columns["UpdatedOn"], ListSortDirection.Descending);
            _dataGridViewJobItem.Rows[0].Selected = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and Cancel button and wires the double-click and Load handlers; the grid
        /// cannot be edited, and a click selects the whole row.
        /// </summary>
        private void InitializeComponent()
        {
            _dataGridViewJobItem = new DataGridView();
            _buttonCancel = new Button();
            SuspendLayout();

            // _dataGridViewJobItem
            _dataGridViewJobItem.AllowUserToAddRows = false;
            _dataGridViewJobItem.AllowUserToDeleteRows = false;
            _dataGridViewJobItem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _dataGridViewJobItem.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dataGridViewJobItem.Columns.Add("JobID", "Job");
            _dataGridViewJobItem.Columns.Add("ItemID", "Item");
            _dataGridViewJobItem.Columns.Add("CreatedOn", "Created");
            _dataGridViewJobItem.Columns.Add("UpdatedOn", "Updated");
            _dataGridViewJobItem.Location = new Point(12, 12);
            _dataGridViewJobItem.Name = "_dataGridViewJobItem";
            _dataGridViewJobItem.ReadOnly = true;
            _dataGridViewJobItem.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dataGridViewJobItem.Size = new Size(560, 300);
            _dataGridViewJobItem.TabIndex = 0;
            _dataGridViewJobItem.CellContentDoubleClick += _dataGridViewNames_CellContentDoubleClick;

            // _buttonCancel
            _buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.Location = new Point(497, 326);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new Size(75, 23);
            _buttonCancel.TabIndex = 1;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.UseVisualStyleBackColor = true;

            // LayoutRestore
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _buttonCancel;
            ClientSize = new Size(584, 361);
            Controls.Add(_buttonCancel);
            Controls.Add(_dataGridViewJobItem);
            Name = "LayoutRestore";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Restore Layout";
            Load += LayoutControl_Load;
            ResumeLayout(false);
        }

        #endregion
    }
}
