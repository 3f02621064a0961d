/*
 * A WinForms control for editing one seam: its direction, its gap, bit and edge values in
 * unit-aware text boxes, an identify option and a display colour. The constructor attaches all
 * event handlers after InitializeComponent builds the controls. Choosing a direction writes it to
 * the injected picker and raises ExitSeam. Delete asks the picker to delete the seam and then
 * raises Remove. Each check box enables its paired text box, and any text edit sets the dirty flag
 * until SaveCurrentParameters clears it.
 */
using RenveNex;
using Sail2;
using GarteLio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Brush = System.Drawing.Brush;
using GarviZo;
using Action = System.Action;
using Newtonsoft.Json.Linq;
namespace TelneVex;

public partial class SeamProperties : UserControl
{
    /// <summary>
    /// The direction a seam is drawn across the slab.
    /// </summary>
    public enum SeamType
    {
        Horizontal,
        Vertical
    }

    public delegate void RemoveHandler(SeamProperties sender);

    public delegate void ExitSeamHandler(SeamProperties sender);

    /// <summary>
    /// Set only through the write-only Picker property and null until then; each handler that uses
    /// it returns early while it is null.
    /// </summary>
    private ISeamPicker picker;
    /// <summary>
    /// Set by a text change in any of the four units boxes and cleared only by
    /// SaveCurrentParameters.
    /// </summary>
    private bool m_dirty;
    private IContainer components;
    private Button button1;
    private GroupBox box_seammaterial;
    private CheckBox chkGap;
    private CheckBox chkBit;
    private TextBoxUnits txtGap;
    private TextBoxUnits txtbit;
    private GroupBox box_edge;
    private TextBoxUnits txtEdge;
    private TextBoxUnits txtBottomTouch;
    private CheckBox chkEdge;
    private GroupBox box_seam_type;
    private Button btnUpdate;
    private RadioButton Rdb_horiz;
    private RadioButton Rdb_ver;
    private ToolTip tip;
    private PictureBox picHoriz;
    private PictureBox picVert;
    private GroupBox bxRepeats;
    private TableLayoutPanel tblRepeats;
    private Button buttonParallel;
    private GroupBox gboxActions;
    private GroupBox groupBox1;
    private Button Del;
    private Panel panel2;
    private ColorDialog colorDialog;
    private RadioButton rdbOptionA;
    private RadioButton rdbOptionB;
    private RadioButton rdbOptionC;

    public ISeamPicker Picker
    {
        set
        {
            this.picker = value;
        }
    }

    /// <summary>
    /// Raised by Del_Click only after the picker has deleted the seam.
    /// </summary>
    public event SeamProperties.RemoveHandler Remove;

    /// <summary>
    /// Raised after a direction is written to the picker; the direction radio buttons write nothing
    /// unless this has a subscriber.
    /// </summary>
    public event SeamProperties.ExitSeamHandler ExitSeam;

    [Category("Custom")]
    [Description("The width of the table container.")]
    public int TableWidth
    {
        get
        {
            return this.tblRepeats.Width;
        }
        set
        {
            this.tblRepeats.Width = value;
        }
    }

    public Color SeamColor
    {
        get
        {
            // The seam colour is stored only as the swatch button's background, so anything that
            // recolours button1 also changes SeamColor.
            return this.button1.BackColor;
        }
        set
        {
            this.button1.BackColor = value;
        }
    }

    public int ControlWidth
    {
        get
        {
            return this.Width;
        }
        set
        {
            this.Width = value;
        }
    }

    public SeamProperties()
    {
        // This must run first, because every handler attached below belongs to a control that
        // InitializeComponent creates.
        this.InitializeComponent();
        this.picHoriz.Click += new EventHandler(this.picHoriz_Click);
        this.picVert.Click += new EventHandler(this.picVert_Click);
        this.Rdb_horiz.Click += new EventHandler(this.Rdb_horiz_Click);
        this.Rdb_ver.Click += new EventHandler(this.Rdb_ver_Click);
        this.rdbOptionA.CheckedChanged += new EventHandler(this.rdbOption_CheckedChanged);
        this.rdbOptionB.CheckedChanged += new EventHandler(this.rdbOption_CheckedChanged);
        this.rdbOptionC.CheckedChanged += new EventHandler(this.rdbOption_CheckedChanged);
        // No check box is checked at this point, so the UpdateControlStates call below leaves all
        // three paired text boxes disabled.
        this.chkBit.Checked = false;
        this.txtGap.Value = new Measurement(0.0, UnitSelection.Millimeter);
        // Display units follow the current configuration's gap-seam unit; with no configuration
        // loaded, the MilliMeter fallback maps to UnitSelection.Millimeter.
        this.txtGap.DisplayUnits = SeamProperties.DisplayUnitsOf(SailConfiguration.Current?.GetGapSeamLengthUnitType() ?? UnitTypes.MilliMeter);
        this.txtbit.Value = new Measurement(0.0, UnitSelection.Millimeter);
        this.txtbit.DisplayUnits = SeamProperties.DisplayUnitsOf(SailConfiguration.Current?.GetGapSeamLengthUnitType() ?? UnitTypes.MilliMeter);
        this.tip.SetToolTip(this.picHoriz, ObtaNor.TelneVex.Properties.Resources.SeamHorizPicToolTip);
        this.tip.SetToolTip(this.picVert, ObtaNor.TelneVex.Properties.Resources.SeamVertPicToolTip);
        this.UpdateControlStates();
        // These handlers are attached after the initial values are set, so those assignments do
        // not mark the control dirty.
        this.txtGap.TextChanged += new EventHandler(this.Parameters_Changed);
        this.txtbit.TextChanged += new EventHandler(this.Parameters_Changed);
        this.txtEdge.TextChanged += new EventHandler(this.Parameters_Changed);
        this.txtBottomTouch.TextChanged += new EventHandler(this.Parameters_Changed);
        this.chkGap.CheckedChanged += new EventHandler(this.chkGap_CheckedChanged);
        this.chkBit.CheckedChanged += new EventHandler(this.chkBit_CheckedChanged);
        this.chkEdge.CheckedChanged += new EventHandler(this.chkEdge_CheckedChanged);
        this.btnUpdate.Click += new EventHandler(this.RefreshParameters);
        this.Del.Click += new EventHandler(this.Del_Click);
        this.button1.Click += new EventHandler(this.button1_Click);
    }

    /// <summary>
    /// The units text box's display units for a unit of the seam-design configuration.
    /// </summary>
    private static UnitSelection DisplayUnitsOf(UnitTypes unitType)
    {
        // Only MilliMeter maps to millimetres; every other unit type uses UnitSelection.System.
        switch (unitType)
        {
            case UnitTypes.MilliMeter:
                return UnitSelection.Millimeter;
            default:
                return UnitSelection.System;
        }
    }

    private void picHoriz_Click(object sender, EventArgs e)
    {
        // A click on the picture behaves like a click on its radio button, including the picker
        // update and ExitSeam.
        this.Rdb_horiz.PerformClick();
    }

    private void picVert_Click(object sender, EventArgs e)
    {
        this.Rdb_ver.PerformClick();
    }

    private void Rdb_horiz_Click(object sender, EventArgs e)
    {
        // Without a picker or an ExitSeam subscriber, the click only toggles the radio button and
        // the seam type is left unchanged.
        if (this.picker == null || this.ExitSeam == null)
            return;
        // The type is written before ExitSeam fires, so subscribers see the new direction.
        this.picker.SeamType = SeamProperties.SeamType.Horizontal;
        this.ExitSeam(this);
    }

    private void Rdb_ver_Click(object sender, EventArgs e)
    {
        if (this.picker == null || this.ExitSeam == null)
            return;
        this.picker.SeamType = SeamProperties.SeamType.Vertical;
        this.ExitSeam(this);
    }

    private void UpdateControlStates()
    {
        // Each text box is enabled exactly when its check box is checked; txtBottomTouch has no
        // check box and is not changed here.
        SeamProperties.SetEnabled(this.txtGap, this.chkGap.Checked);
        SeamProperties.SetEnabled(this.txtbit, this.chkBit.Checked);
        SeamProperties.SetEnabled(this.txtEdge, this.chkEdge.Checked);
    }

    private static void SetEnabled(TextBoxUnits box, bool enabled)
    {
        box.Enabled = enabled;
    }

    private void chkGap_CheckedChanged(object sender, EventArgs e)
    {
        SeamProperties.SetEnabled(this.txtGap, this.chkGap.Checked);
    }

    private void chkBit_CheckedChanged(object sender, EventArgs e)
    {
        SeamProperties.SetEnabled(this.txtbit, this.chkBit.Checked);
    }

    private void chkEdge_CheckedChanged(object sender, EventArgs e)
    {
        SeamProperties.SetEnabled(this.txtEdge, this.chkEdge.Checked);
    }

    /// <summary>
    /// Shared by all three options. The first checked option in the order A, B, C stays checked,
    /// and the other two are cleared: with A and C both checked, C is cleared. With none checked,
    /// the method returns unchanged.
    /// </summary>
    private void rdbOption_CheckedChanged(object sender, EventArgs e)
    {
        if (this.rdbOptionA.Checked)
        {
            this.rdbOptionB.Checked = false;
            this.rdbOptionC.Checked = false;
        }
        else if (this.rdbOptionB.Checked)
        {
            this.rdbOptionA.Checked = false;
            this.rdbOptionC.Checked = false;
        }
        else
        {
            if (!this.rdbOptionC.Checked)
                return;
            this.rdbOptionB.Checked = false;
            this.rdbOptionA.Checked = false;
        }
    }

    private void Parameters_Changed(object sender, EventArgs e)
    {
        this.m_dirty = true;
    }

    private void RefreshParameters(object sender = null, EventArgs e = null)
    {
        // The Update button goes through the same path as external callers, passing fromSeam as
        // true.
        this.UpdateSeamParameters(true);
    }

    public void UpdateSeamParameters(bool fromSeam)
    {
        // Re-syncs the enabled state of each text box with its check box.
        this.UpdateControlStates();
    }

    public void SaveCurrentParameters()
    {
        // Marks the current values as saved, so only later text edits set the flag again.
        this.m_dirty = false;
    }

    private void Del_Click(object sender, EventArgs e)
    {
        // Without a picker nothing is deleted and Remove is not raised.
        if (this.picker == null)
            return;
        // Deletion happens before Remove, so the host only removes this control after the seam is
        // gone.
        this.picker.Delete();
        if (this.Remove == null)
            return;
        this.Remove(this);
    }

    private void button1_Click(object sender, EventArgs e)
    {
        // The dialog opens on the current colour; anything other than OK leaves SeamColor
        // unchanged.
        this.colorDialog.Color = this.SeamColor;
        if (this.colorDialog.ShowDialog() != DialogResult.OK)
            return;
        this.SeamColor = this.colorDialog.Color;
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the ToolTip, so disposing it also releases the tooltip.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.button1 = new Button();
        this.box_seammaterial = new GroupBox();
        this.chkGap = new CheckBox();
        this.chkBit = new CheckBox();
        this.txtGap = new TextBoxUnits();
        this.txtbit = new TextBoxUnits();
        this.box_edge = new GroupBox();
        this.txtEdge = new TextBoxUnits();
        this.txtBottomTouch = new TextBoxUnits();
        this.chkEdge = new CheckBox();
        this.box_seam_type = new GroupBox();
        this.btnUpdate = new Button();
        this.Rdb_horiz = new RadioButton();
        this.Rdb_ver = new RadioButton();
        this.tip = new ToolTip(this.components);
        this.picHoriz = new PictureBox();
        this.picVert = new PictureBox();
        this.bxRepeats = new GroupBox();
        this.tblRepeats = new TableLayoutPanel();
        this.buttonParallel = new Button();
        this.gboxActions = new GroupBox();
        this.groupBox1 = new GroupBox();
        this.Del = new Button();
        this.panel2 = new Panel();
        this.colorDialog = new ColorDialog();
        this.rdbOptionA = new RadioButton();
        this.rdbOptionB = new RadioButton();
        this.rdbOptionC = new RadioButton();
        this.box_seammaterial.SuspendLayout();
        this.box_edge.SuspendLayout();
        this.box_seam_type.SuspendLayout();
        ((ISupportInitialize)this.picHoriz).BeginInit();
        ((ISupportInitialize)this.picVert).BeginInit();
        this.bxRepeats.SuspendLayout();
        this.gboxActions.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();

        this.box_seam_type.Controls.Add(this.Rdb_horiz);
        this.box_seam_type.Controls.Add(this.Rdb_ver);
        this.box_seam_type.Controls.Add(this.picHoriz);
        this.box_seam_type.Controls.Add(this.picVert);
        this.box_seam_type.Controls.Add(this.btnUpdate);
        this.box_seam_type.Location = new Point(3, 3);
        this.box_seam_type.Name = "box_seam_type";
        this.box_seam_type.Size = new Size(414, 130);
        this.box_seam_type.TabIndex = 3;
        this.box_seam_type.TabStop = false;
        this.box_seam_type.Text = "Seam Type";

        this.Rdb_horiz.AutoSize = true;
        this.Rdb_horiz.Location = new Point(6, 19);
        this.Rdb_horiz.Name = "Rdb_horiz";
        this.Rdb_horiz.TabIndex = 0;

        this.Rdb_ver.AutoSize = true;
        this.Rdb_ver.Location = new Point(6, 42);
        this.Rdb_ver.Name = "Rdb_ver";
        this.Rdb_ver.TabIndex = 1;

        this.picHoriz.BackColor = Color.White;
        this.picHoriz.BorderStyle = BorderStyle.FixedSingle;
        this.picHoriz.Location = new Point(110, 16);
        this.picHoriz.Name = "picHoriz";
        this.picHoriz.Size = new Size(100, 100);
        this.picHoriz.TabStop = false;

        this.picVert.BackColor = Color.White;
        this.picVert.BorderStyle = BorderStyle.FixedSingle;
        this.picVert.Location = new Point(220, 16);
        this.picVert.Name = "picVert";
        this.picVert.Size = new Size(100, 100);
        this.picVert.TabStop = false;

        this.btnUpdate.Location = new Point(330, 16);
        this.btnUpdate.Name = "btnUpdate";
        this.btnUpdate.Size = new Size(75, 23);
        this.btnUpdate.TabIndex = 2;
        this.btnUpdate.UseVisualStyleBackColor = true;

        this.box_seammaterial.Controls.Add(this.chkGap);
        this.box_seammaterial.Controls.Add(this.txtGap);
        this.box_seammaterial.Controls.Add(this.chkBit);
        this.box_seammaterial.Controls.Add(this.txtbit);
        this.box_seammaterial.Location = new Point(3, 136);
        this.box_seammaterial.Name = "box_seammaterial";
        this.box_seammaterial.Size = new Size(414, 78);
        this.box_seammaterial.TabIndex = 6;
        this.box_seammaterial.TabStop = false;

        this.chkGap.Location = new Point(6, 19);
        this.chkGap.Name = "chkGap";
        this.chkGap.Size = new Size(140, 20);
        this.chkGap.TabIndex = 0;

        this.txtGap.Location = new Point(150, 17);
        this.txtGap.Name = "txtGap";
        this.txtGap.Size = new Size(120, 23);
        this.txtGap.TabIndex = 1;

        this.chkBit.Location = new Point(6, 48);
        this.chkBit.Name = "chkBit";
        this.chkBit.Size = new Size(140, 20);
        this.chkBit.TabIndex = 2;

        this.txtbit.Location = new Point(150, 46);
        this.txtbit.Name = "txtbit";
        this.txtbit.Size = new Size(120, 23);
        this.txtbit.TabIndex = 3;

        this.box_edge.Controls.Add(this.chkEdge);
        this.box_edge.Controls.Add(this.txtEdge);
        this.box_edge.Controls.Add(this.txtBottomTouch);
        this.box_edge.Location = new Point(3, 217);
        this.box_edge.Name = "box_edge";
        this.box_edge.Size = new Size(414, 78);
        this.box_edge.TabIndex = 7;
        this.box_edge.TabStop = false;

        this.chkEdge.Location = new Point(6, 19);
        this.chkEdge.Name = "chkEdge";
        this.chkEdge.Size = new Size(140, 20);
        this.chkEdge.TabIndex = 0;

        this.txtEdge.Location = new Point(150, 17);
        this.txtEdge.Name = "txtEdge";
        this.txtEdge.Size = new Size(120, 23);
        this.txtEdge.TabIndex = 1;

        this.txtBottomTouch.Location = new Point(150, 46);
        this.txtBottomTouch.Name = "txtBottomTouch";
        this.txtBottomTouch.Size = new Size(120, 23);
        this.txtBottomTouch.TabIndex = 2;

        this.bxRepeats.Controls.Add(this.tblRepeats);
        this.bxRepeats.Location = new Point(3, 298);
        this.bxRepeats.Name = "bxRepeats";
        this.bxRepeats.Size = new Size(145, 88);
        this.bxRepeats.TabIndex = 9;
        this.bxRepeats.TabStop = false;
        this.bxRepeats.Text = "Repeat";

        this.tblRepeats.Dock = DockStyle.Fill;
        this.tblRepeats.Name = "tblRepeats";
        this.tblRepeats.TabIndex = 0;

        this.groupBox1.Controls.Add(this.rdbOptionA);
        this.groupBox1.Controls.Add(this.rdbOptionB);
        this.groupBox1.Controls.Add(this.rdbOptionC);
        this.groupBox1.Location = new Point(151, 298);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new Size(130, 88);
        this.groupBox1.TabIndex = 4;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Identify Seam Type";

        this.rdbOptionA.AutoSize = true;
        this.rdbOptionA.Location = new Point(6, 19);
        this.rdbOptionA.Name = "rdbOptionA";
        this.rdbOptionA.TabIndex = 0;

        this.rdbOptionB.AutoSize = true;
        this.rdbOptionB.Location = new Point(6, 41);
        this.rdbOptionB.Name = "rdbOptionB";
        this.rdbOptionB.TabIndex = 1;

        this.rdbOptionC.AutoSize = true;
        this.rdbOptionC.Location = new Point(6, 63);
        this.rdbOptionC.Name = "rdbOptionC";
        this.rdbOptionC.TabIndex = 2;

        this.gboxActions.Controls.Add(this.buttonParallel);
        this.gboxActions.Controls.Add(this.button1);
        this.gboxActions.Controls.Add(this.Del);
        this.gboxActions.Location = new Point(284, 298);
        this.gboxActions.Name = "gboxActions";
        this.gboxActions.Size = new Size(133, 88);
        this.gboxActions.TabIndex = 10;
        this.gboxActions.TabStop = false;

        this.buttonParallel.Location = new Point(6, 16);
        this.buttonParallel.Name = "buttonParallel";
        this.buttonParallel.Size = new Size(121, 23);
        this.buttonParallel.TabIndex = 5;
        this.buttonParallel.Text = "Identify Parallel";
        this.buttonParallel.UseVisualStyleBackColor = true;

        this.button1.Location = new Point(6, 42);
        this.button1.Name = "button1";
        this.button1.Size = new Size(60, 26);
        this.button1.TabIndex = 22;
        this.button1.UseVisualStyleBackColor = false;

        this.Del.Location = new Point(67, 42);
        this.Del.Name = "Del";
        this.Del.Size = new Size(60, 26);
        this.Del.TabIndex = 23;
        this.Del.Text = "Delete";
        this.Del.UseVisualStyleBackColor = true;

        this.panel2.Location = new Point(0, 0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(100, 50);
        this.panel2.TabIndex = 11;

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.box_seam_type);
        this.Controls.Add(this.box_seammaterial);
        this.Controls.Add(this.box_edge);
        this.Controls.Add(this.bxRepeats);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.gboxActions);
        this.Controls.Add(this.panel2);
        this.Name = "SeamProperties";
        this.Size = new Size(420, 390);

        this.box_seam_type.ResumeLayout(false);
        this.box_seam_type.PerformLayout();
        ((ISupportInitialize)this.picHoriz).EndInit();
        ((ISupportInitialize)this.picVert).EndInit();
        this.box_seammaterial.ResumeLayout(false);
        this.box_edge.ResumeLayout(false);
        this.bxRepeats.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.gboxActions.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
