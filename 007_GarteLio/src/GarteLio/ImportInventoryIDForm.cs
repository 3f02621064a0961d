/*
 * Modal grid that lists inventory ID translations for an import, one row per
 * InventoryIDTranslation, and closes with DialogResult.OK from its only button. Columns are
 * defined by hand and bound by property name, so each DataPropertyName string must match a
 * property of InventoryIDTranslation exactly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarteLio
{
    public class ImportInventoryIDForm : Form
    {
        public class InventoryIDTranslation
        {
            public int      Index               { get; set; }
            public string   SourceID            { get; set; }
            public string   InventoryID         { get; set; }

            /// <summary>
            /// New rows default to updating the existing slab. ExistingSlab has no column in the
            /// grid.
            /// </summary>
            public bool     UpdateExistingSlab  { get; set; } = true;

            public Guid     ExistingSlab        { get; set; }
        }

        private BindingList<InventoryIDTranslation> _TranslationTable = new BindingList<InventoryIDTranslation>();

        private IContainer                          components;
        private Button                              okButton;
        private DataGridView                        translationGrid;
        private BindingSource                       translationBindingSource;
        private DataGridViewTextBoxColumn           indexColumn;
        private DataGridViewTextBoxColumn           sourceIDColumn;
        private DataGridViewTextBoxColumn           inventoryIDColumn;
        private DataGridViewCheckBoxColumn          updateExistingSlabColumn;

        public BindingList<InventoryIDTranslation> TranslationTable { get { return _TranslationTable; } set { _TranslationTable = value; } }

        public ImportInventoryIDForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Users can edit Source ID, Inventory ID and the checkbox, but they cannot add or delete
        /// rows, and Index is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.components               = new Container();
            this.okButton                 = new Button();
            this.translationGrid          = new DataGridView();
            this.translationBindingSource = new BindingSource(this.components);
            this.indexColumn              = new DataGridViewTextBoxColumn();
            this.sourceIDColumn           = new DataGridViewTextBoxColumn();
            this.inventoryIDColumn        = new DataGridViewTextBoxColumn();
            this.updateExistingSlabColumn = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)this.translationGrid).BeginInit();
            ((ISupportInitialize)this.translationBindingSource).BeginInit();
            this.SuspendLayout();
            //
            // okButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(497, 326);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            //
            // translationGrid
            //
            this.translationGrid.AllowUserToAddRows = false;
            this.translationGrid.AllowUserToDeleteRows = false;
            this.translationGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.translationGrid.AutoGenerateColumns = false;
            this.translationGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.translationGrid.Columns.AddRange(new DataGridViewColumn[] {
                this.indexColumn,
                this.sourceIDColumn,
                this.inventoryIDColumn,
                this.updateExistingSlabColumn});
            this.translationGrid.DataSource = this.translationBindingSource;
            this.translationGrid.Location = new Point(12, 12);
            this.translationGrid.Name = "translationGrid";
            this.translationGrid.Size = new Size(560, 308);
            this.translationGrid.TabIndex = 0;
            //
            // translationBindingSource
            //
            this.translationBindingSource.DataSource = typeof(InventoryIDTranslation);
            //
            // indexColumn
            //
            this.indexColumn.DataPropertyName = "Index";
            this.indexColumn.HeaderText = "Index";
            this.indexColumn.Name = "indexColumn";
            this.indexColumn.ReadOnly = true;
            //
            // sourceIDColumn
            //
            this.sourceIDColumn.DataPropertyName = "SourceID";
            this.sourceIDColumn.HeaderText = "Source ID";
            this.sourceIDColumn.Name = "sourceIDColumn";
            //
            // inventoryIDColumn
            //
            this.inventoryIDColumn.DataPropertyName = "InventoryID";
            this.inventoryIDColumn.HeaderText = "Inventory ID";
            this.inventoryIDColumn.Name = "inventoryIDColumn";
            //
            // updateExistingSlabColumn
            //
            this.updateExistingSlabColumn.DataPropertyName = "UpdateExistingSlab";
            this.updateExistingSlabColumn.HeaderText = "Update Existing Slab";
            this.updateExistingSlabColumn.Name = "updateExistingSlabColumn";
            //
            // ImportInventoryIDForm
            //
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(584, 361);
            this.Controls.Add(this.translationGrid);
            this.Controls.Add(this.okButton);
            this.Name = "ImportInventoryIDForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Inventory IDs";
            ((ISupportInitialize)this.translationGrid).EndInit();
            ((ISupportInitialize)this.translationBindingSource).EndInit();
            this.ResumeLayout(false);
        }
    }
}
