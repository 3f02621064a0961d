/*
 * Dialog that either creates a new slabtribute definition or edits an existing one in place. The
 * constructor fills the parent-category and unit lists, and in edit mode it restores the def's
 * values and collects its child defs. btnOk_Click validates the label, then copies the control
 * values onto the def or builds a new one. It can propagate state levels to the children, and it
 * closes with OK. Callers read the result through NewSlabtribute after the dialog returns.
 */
using GarviZo;
using static GarviZo.Measurement;
using GarteLio.Slabtributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SSAdmin
{
    public class SlabtributeCreationForm : Form
    {
        /// <summary>
        /// Null in create mode until Ok succeeds; in edit mode it is the caller's def, changed in
        /// place.
        /// </summary>
        SlabtributeDef slabtribute;
        /// <summary>
        /// defList is the caller's list itself, used for the category choices, the parent lookup
        /// and the duplicate-label check; propagationDefList is filled only in edit mode and is
        /// empty otherwise.
        /// </summary>
        List<SlabtributeDef> defList, propagationDefList;

        private IContainer components;
        private Label lblLabel;
        private TextBox tbLabel;
        private Label lblCategory;
        private ComboBox cbCategorySelect;
        private Button btnOk;
        private Panel panelDynamicControls;
        private ComboBox cbMetricsType;
        private ComboBox cbUnit;
        private Label lblUnitType;
        private Label lblType;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private TextBox tbUnit;
        private CheckBox cbHidden;

        public SlabtributeCreationForm(List<SlabtributeDef> existingDefs, SlabtributeDef modify = null)
        {
            InitializeComponent();

            defList = existingDefs;
            slabtribute = modify;

            // "Leaf" is the no-parent choice; a new def gets IndependentUnit only when something
            // other than "Leaf" is selected.
            cbCategorySelect.Items.Add("Leaf");

            for (int i = 0; i < defList.Count; i++)
            {
                var Level = defList[i];

                // Only defs with GetDepth() below 2 are offered as parent categories; deeper defs
                // never appear in the list.
                if (Level.GetDepth() < 2)
                {
                    cbCategorySelect.Items.Add(Level.Heading);
                }
            }

            cbCategorySelect.SelectedItem = "Leaf";
            // Both lists hold enum names, so ParseUnit and ParseMeasurementType can turn any
            // selected item back into its value.
            cbUnit.Items.AddRange(Enum.GetNames(typeof(UnitSelection)));
            cbMetricsType.Items.AddRange(Enum.GetNames(typeof(MeasurementType)));

            if (modify != null )
            {
                var parent = modify.Parent;
                propagationDefList = new List<SlabtributeDef>();

                // Children are matched by Parent being this def, not by label.
                propagationDefList.AddRange(defList.Where(q => q.Parent == modify));

                cbHidden.Checked = modify.Hidden == true;

                tbLabel.Text = modify.Heading;

                cbCategorySelect.SelectedItem = parent != null ? parent.Heading : "Leaf";

                // Only Numeric and Measurement defs restore units, and tbUnit gets the free-text
                // unit only when the enum value is Unsupported or Unknown; for other types the
                // unit controls stay empty.
                switch (modify.Type)
                {
                    case Slabtribute.FieldTypes.Numeric:
                        {
                            cbUnit.SelectedItem = Enum.GetName(typeof(UnitSelection), modify.NumericUnit);

                            if (modify.NumericUnit == UnitSelection.Unsupported)
                            {
                                tbUnit.Text = modify.NumericUnitString;
                            }
                        }
                        break;

                    case Slabtribute.FieldTypes.Measurement:
                        {
                            cbMetricsType.SelectedItem = Enum.GetName(typeof(MeasurementType), modify.NumericType);

                            if (modify.NumericType == MeasurementType.Unknown)
                            {
                                tbUnit.Text = modify.MetricsUnitString;
                            }

                            cbUnit.SelectedItem = Enum.GetName(typeof(UnitSelection), modify.NumericUnit);
                        }
                        break;
                }

                Text = "Slabtribute Mod: " + modify.Heading;
            }
            else
            {
                propagationDefList = new List<SlabtributeDef>();
            }

            UpdateDynamicControls();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both failures return without closing, so the dialog stays open for correction.
            if (tbLabel.Text == "")
            {
                MessageBox.Show("Please input a label for the new Slabtribute.");
                return;
            }

            if (IsLabelTaken(tbLabel.Text))
            {
                MessageBox.Show("Could not give this label to a new Slabtribute as another already has " +
                    "the same name.");
                return;
            }

            // Matches the parent by heading text, first match in defList winning; with "Leaf"
            // selected this finds nothing unless some def is itself headed "Leaf".
            var parent = defList.FirstOrDefault(q => q.Heading == cbCategorySelect.Text);

            // In edit mode the label, hidden flag and the units the dialog restored for the def's
            // type are copied back onto the def before the propagation choice is applied.
            if (slabtribute != null)
            {
                slabtribute.Heading = tbLabel.Text;
                slabtribute.Hidden = cbHidden.Checked;

                switch (slabtribute.Type)
                {
                    case Slabtribute.FieldTypes.Numeric:
                        {
                            // A cleared unit combo maps to Unsupported, and only in that case is
                            // the typed unit saved, so an earlier NumericUnitString survives when
                            // an enum unit is chosen.
                            slabtribute.NumericUnit = cbUnit.SelectedItem == null ? UnitSelection.Unsupported : ParseUnit(cbUnit.SelectedItem.ToString());

                            if (slabtribute.NumericUnit == UnitSelection.Unsupported)
                            {
                                slabtribute.NumericUnitString = tbUnit.Text;
                            }
                        }
                        break;

                    case Slabtribute.FieldTypes.Measurement:
                        {
                            slabtribute.NumericType = cbMetricsType.SelectedItem == null ? MeasurementType.Unknown : ParseMeasurementType(cbMetricsType.SelectedItem.ToString());

                            if (slabtribute.NumericType == MeasurementType.Unknown)
                            {
                                slabtribute.MetricsUnitString = tbUnit.Text;
                            }

                            slabtribute.NumericUnit = cbUnit.SelectedItem == null ? UnitSelection.Unsupported : ParseUnit(cbUnit.SelectedItem.ToString());
                        }
                        break;
                }

                var propagationList = GetPropagationLevels();

                var usePropagation = false;
                if (propagationDefList.Count != 0)
                {
                    // Asked only when the def has children; Rename, No and closing the window all
                    // leave usePropagation false, so only Merge propagates.
                    using (var form = new SlabtributeDuplicateForm("Existing slabtributes of the same name have been found and can be modified " +
                        "to use these settings.\nWould you like to propagate these values through the affected slabtributes?"))
                    {
                        form.ShowDialog();
                        usePropagation = form.SelectedOption == SlabtributeDuplicateForm.Option.Merge;
                    }
                }

                if (usePropagation)
                {
                    // Each child is updated first, then the edited def itself, all with the same
                    // level list.
                    foreach (var def in propagationDefList)
                    {
                        SlabtributeManager.PropagateStateLevels(def, propagationList);
                    }

                    SlabtributeManager.PropagateStateLevels(slabtribute, propagationList);
                }
            }
            else
            {
                slabtribute = new SlabtributeDef
                {
                    Heading = tbLabel.Text,
                    Hidden = cbHidden.Checked,
                    IndependentUnit = cbCategorySelect.Text != "Leaf"
                };

                // A new def stores tbUnit's text as both NumericUnitString and MetricsUnitString
                // and keeps both enum selections, whichever were picked.
                slabtribute.NumericUnit = cbUnit.SelectedItem == null ? UnitSelection.Unsupported : ParseUnit(cbUnit.SelectedItem.ToString());
                slabtribute.NumericUnitString = tbUnit.Text;

                slabtribute.NumericType = cbMetricsType.SelectedItem == null ? MeasurementType.Unknown : ParseMeasurementType(cbMetricsType.SelectedItem.ToString());
                slabtribute.MetricsUnitString = tbUnit.Text;
            }

            // Applied after both branches; when no parent matched, an edited def keeps the Parent
            // it already had.
            if (parent != null)
            {
                slabtribute.Parent = parent;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns the names of the propagation choices whose flag on the def is false; for
        /// example, CanRename false and CanHide true give a one-item list holding
        /// SlabtributePropagationChoice.CanRename.Name, and both true give an empty list.
        /// </summary>
        private List<string> GetPropagationLevels()
        {
            var list = new List<string>();

            if (slabtribute.CanRename == false)
            {
                list.Add(SlabtributePropagationChoice.CanRename.Name);
            }

            if (slabtribute.CanHide == false)
            {
                list.Add(SlabtributePropagationChoice.CanHide.Name);
            }

            return list;
        }

        private void UpdateDynamicControls()
        {
            // Rebuilt on each call so tbUnit can be dropped again; the four fixed controls are
            // re-added in the same order.
            panelDynamicControls.Controls.Clear(); // yeet all

            panelDynamicControls.Controls.Add(lblUnitType);
            panelDynamicControls.Controls.Add(lblType);
            panelDynamicControls.Controls.Add(cbUnit);
            panelDynamicControls.Controls.Add(cbMetricsType);

            // tbUnit appears only while cbUnit shows "Unsupported"; with nothing selected it stays
            // hidden.
            if (cbUnit.SelectedItem != null)
            {
                if (cbUnit.SelectedItem.ToString() == "Unsupported")
                {
                    panelDynamicControls.Controls.Add(tbUnit);
                }
            }
        }

        /// <summary>
        /// Also fires when the constructor sets cbUnit.SelectedItem, so restored values rebuild the
        /// panel.
        /// </summary>
        private void cbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDynamicControls();
        }

        /// <summary>
        /// The created or edited def; null if the dialog closes in create mode before Ok succeeds.
        /// </summary>
        public SlabtributeDef NewSlabtribute
        {
            get
            {
                return slabtribute;
            }
        }

        private static UnitSelection ParseUnit(string value)
        {
            return (UnitSelection)Enum.Parse(typeof(UnitSelection), value);
        }

        private MeasurementType ParseMeasurementType(string value)
        {
            return (MeasurementType)Enum.Parse(typeof(MeasurementType), value);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes without setting DialogResult, which ShowDialog reports as Cancel;
            // Enter runs the same validation as the Ok button, and returning true keeps the key
            // from the focused control.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            else if (keyData == Keys.Enter)
            {
                btnOk_Click(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool IsLabelTaken(string label)
        {
            // Case-insensitive, so "Width" clashes with "width"; the def being edited is skipped
            // so keeping its own label passes, while in create mode slabtribute is null and every
            // def is compared.
            return defList.Any(q => q != slabtribute && string.Equals(q.Heading, label, StringComparison.OrdinalIgnoreCase));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblLabel = new Label();
            tbLabel = new TextBox();
            lblCategory = new Label();
            cbCategorySelect = new ComboBox();
            btnOk = new Button();
            panelDynamicControls = new Panel();
            cbMetricsType = new ComboBox();
            cbUnit = new ComboBox();
            lblUnitType = new Label();
            lblType = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            tbUnit = new TextBox();
            cbHidden = new CheckBox();
            panelDynamicControls.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lblLabel
            //
            lblLabel.Dock = DockStyle.Fill; // Set docking to fill the parent control
            lblLabel.Location = new Point(4, 7); // Set location of the control
            lblLabel.Name = "lblLabel";
            lblLabel.Size = new Size(34, 20); // Set size using Size structure
            lblLabel.TabIndex = 0;
            lblLabel.Text = "Label:";
            // 
            // tbLabel
            //
            tbLabel.Location = new Point(3, 3); // Set location of the control
            tbLabel.Name = "tbLabel";
            tbLabel.Size = new Size(100, 23); // Set size using Size structure
            tbLabel.TabIndex = 1;
            // 
            // lblCategory
            //
            lblCategory.Dock = DockStyle.Fill; // Set docking to fill the parent control
            lblCategory.Location = new Point(4, 35); // Set location of the control
            lblCategory.Name = "lblCategory";
            lblCategory.Size = new Size(193, 20); // Set size using Size structure
            lblCategory.TabIndex = 2;
            lblCategory.Text = "Parent Category (top of graph)";
            // 
            // cbCategorySelect
            //
            cbCategorySelect.Location = new Point(3, 63); // Set location of the control
            cbCategorySelect.Name = "cbCategorySelect";
            cbCategorySelect.Size = new Size(100, 23); // Set size using Size structure
            cbCategorySelect.TabIndex = 3;
            // 
            // btnOk
            //
            btnOk.Location = new Point(3, 3); // Set location of the control
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(100, 26); // Set size using Size structure
            btnOk.TabIndex = 4;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // panelDynamicControls
            //
            panelDynamicControls.AutoSize = true; // Automatically size the control to fit its contents
            panelDynamicControls.Location = new Point(3, 115); // Set location of the control
            panelDynamicControls.Name = "panelDynamicControls";
            panelDynamicControls.Size = new Size(207, 26); // Set size using Size structure
            // 
            // cbMetricsType
            // 
            cbMetricsType.Location = new Point(110, 3); // Set location of the control
            cbMetricsType.Name = "cbMetricsType";
            cbMetricsType.Size = new Size(121, 23); // Set size using Size structure
            cbMetricsType.TabIndex = 8;
            // 
            // cbUnit
            //
            cbUnit.Location = new Point(3, 3); // Set location of the control
            cbUnit.Name = "cbUnit";
            cbUnit.Size = new Size(100, 23); // Set size using Size structure
            cbUnit.TabIndex = 9;
            cbUnit.SelectedIndexChanged += cbUnit_SelectedIndexChanged;
            // 
            // lblUnitType
            //
            lblUnitType.Location = new Point(12, 152); // Set location of the control
            lblUnitType.Name = "lblUnitType";
            lblUnitType.Size = new Size(193, 20); // Set size using Size structure
            lblUnitType.TabIndex = 11;
            lblUnitType.Text = "Unit";
            // 
            // lblType
            //
            lblType.Location = new Point(12, 95); // Set location of the control
            lblType.Name = "lblType";
            lblType.Size = new Size(193, 18); // Set size using Size structure
            lblType.Text = "Unit Grouping";
            // 
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(lblLabel, 0, 0); // Add control to container
            tableLayoutPanel1.Controls.Add(tbLabel, 0, 1); // Add control to container
            tableLayoutPanel1.Controls.Add(lblCategory, 0, 2); // Add control to container
            tableLayoutPanel1.Controls.Add(cbCategorySelect, 0, 3); // Add control to container
            tableLayoutPanel1.Controls.Add(panelDynamicControls, 0, 4); // Add control to container
            tableLayoutPanel1.Controls.Add(panel1, 0, 5); // Add control to container
            tableLayoutPanel1.Controls.Add(cbHidden, 0, 6); // Add control to container
            tableLayoutPanel1.Dock = DockStyle.Fill; // Set docking to fill the parent control
            tableLayoutPanel1.Location = new Point(0, 0); // Set location of the control
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.RowStyles.Add(new RowStyle()); // Add row style
            tableLayoutPanel1.Size = new Size(213, 288); // Set size using Size structure
            tableLayoutPanel1.TabIndex = 12;
            // 
            // panel1
            //
            panel1.AutoSize = true; // Automatically size the control to fit its contents
            panel1.Controls.Add(btnOk); // Add control to container
            panel1.Location = new Point(3, 235); // Set location of the control
            panel1.Name = "panel1";
            panel1.Size = new Size(207, 36); // Set size using Size structure
            panel1.TabIndex = 2;
            // 
            // tbUnit
            //
            tbUnit.Location = new Point(110, 3); // Set location of the control
            tbUnit.Name = "tbUnit";
            tbUnit.Size = new Size(121, 23); // Set size using Size structure
            tbUnit.TabIndex = 13;
            // 
            // cbHidden
            // 
            cbHidden.Location = new Point(4, 179); // Set location of the control
            cbHidden.Name = "cbHidden";
            cbHidden.Size = new Size(193, 20); // Set size using Size structure
            cbHidden.TabIndex = 15;
            cbHidden.Text = "Hidden";
            // 
            // SlabtributeCreationForm
            //
            MaximumSize = new Size(234, 311); // Set MaximumSize using Size structure
            MinimumSize = new Size(234, 311); // Set MinimumSize using Size structure
            ClientSize = new Size(213, 288); // Set the size of the form using Size structure
            Controls.Add(tableLayoutPanel1); // Add control to container
            Name = "SlabtributeCreationForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Create Slabtribute";
            panelDynamicControls.ResumeLayout(false); // Resume layout updates
            tableLayoutPanel1.ResumeLayout(false); // Resume layout updates
            tableLayoutPanel1.PerformLayout(); // Perform layout updates
            panel1.ResumeLayout(false); // Resume layout updates
            panel1.PerformLayout();
            ResumeLayout(false);

        }
    }
}
