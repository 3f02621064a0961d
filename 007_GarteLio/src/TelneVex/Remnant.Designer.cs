using System;
using System.ComponentModel;
using System.Drawing;
using GarteLio;
using GarviZo;
using System.Windows.Forms;
using FENDETO;
using System.Windows;
using System.Data.OleDb;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using RenveNex;
using System.Data.Linq;
using ServiceContracts;
using ObtaNor;

namespace TelneVex
{
	partial class Remnant
	{
        private IContainer components = null;
        private GroupBox gbRemnant;
        private CheckBox cbDisplayRemnants;
        private CheckBox cbDisplayOffcuts;
        private Button btnDeleteRemnants;
        private ToolTip ttRemnant;
        private Button btnOK;
        private GroupBox gbPinNest;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox gbSlabSelect;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox cbSnapGrid;
        private Label lblCursorPosition;
        private TextBoxUnits tbGridX;
        private GroupBox gbCursor;
        private Label lblX;
        private Label lblY;
        private LabelUnits lblLineLength_D;
        private Label lblLineLength_S;
        private Label lblShowLineLengthTitle;
        private Label lblDisplayGridValue;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblSlabNumberList;
        private TextBoxUnits tbSlabNumListDisplay;
        private Label lblRemnantLength;
        private Label lblRemnantGrid;

private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gbRemnant = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbDisplayRemnants = new System.Windows.Forms.CheckBox();
            this.cbDisplayOffcuts = new System.Windows.Forms.CheckBox();
            this.btnDeleteRemnants = new System.Windows.Forms.Button();
            this.ttRemnant = new System.Windows.Forms.ToolTip(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.gbPinNest = new System.Windows.Forms.GroupBox();
            this.gbSlabSelect = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbSnapGrid = new System.Windows.Forms.CheckBox();
            this.lblCursorPosition = new System.Windows.Forms.Label();
            this.tbGridX = new RenveNex.TextBoxUnits();
            this.gbCursor = new System.Windows.Forms.GroupBox();
            this.lblX = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblLineLength_D = new RenveNex.LabelUnits();
            this.lblLineLength_S = new System.Windows.Forms.Label();
            this.lblShowLineLengthTitle = new System.Windows.Forms.Label();
            this.lblDisplayGridValue = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSlabNumberList = new System.Windows.Forms.Label();
            this.tbSlabNumListDisplay = new RenveNex.TextBoxUnits();
            this.lblRemnantLength = new System.Windows.Forms.Label();
            this.lblRemnantGrid = new System.Windows.Forms.Label();
            this.gbRemnant.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbPinNest.SuspendLayout();
            this.gbSlabSelect.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbCursor.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRemnant
            // 
            this.gbRemnant.Controls.Add(this.tableLayoutPanel1);
            this.gbRemnant.Location = new System.Drawing.Point(0, 3);
            this.gbRemnant.Name = "gbRemnant";
            this.gbRemnant.Size = new System.Drawing.Size(220, 123);
            this.gbRemnant.TabIndex = 6;
            this.gbRemnant.TabStop = false;
            this.gbRemnant.Text = "Remnants";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.cbDisplayRemnants, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbDisplayOffcuts, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDeleteRemnants, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(214, 104);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // cbDisplayRemnants
            // 
            this.cbDisplayRemnants.Appearance = System.Windows.Forms.Appearance.Button;
            this.tableLayoutPanel1.SetColumnSpan(this.cbDisplayRemnants, 2);
            this.cbDisplayRemnants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbDisplayRemnants.Location = new System.Drawing.Point(3, 3);
            this.cbDisplayRemnants.Name = "cbDisplayRemnants";
            this.cbDisplayRemnants.Size = new System.Drawing.Size(208, 46);
            this.cbDisplayRemnants.TabIndex = 5;
            this.cbDisplayRemnants.Text = "Display Remnants";
            this.cbDisplayRemnants.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbDisplayRemnants.UseVisualStyleBackColor = true;
            this.cbDisplayRemnants.CheckedChanged += new System.EventHandler(this.DisplayRemnantsChanged);
            // 
            // cbDisplayOffcuts
            // 
            this.cbDisplayOffcuts.Appearance = System.Windows.Forms.Appearance.Button;
            this.tableLayoutPanel1.SetColumnSpan(this.cbDisplayOffcuts, 2);
            this.cbDisplayOffcuts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbDisplayOffcuts.Location = new System.Drawing.Point(3, 55);
            this.cbDisplayOffcuts.Name = "cbDisplayOffcuts";
            this.cbDisplayOffcuts.Size = new System.Drawing.Size(208, 46);
            this.cbDisplayOffcuts.TabIndex = 6;
            this.cbDisplayOffcuts.Text = "Display Offcuts";
            this.cbDisplayOffcuts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbDisplayOffcuts.UseVisualStyleBackColor = true;
            this.cbDisplayOffcuts.CheckedChanged += new System.EventHandler(this.DisplayOffcutsChanged);
            // 
            // btnDeleteRemnants
            // 
            this.btnDeleteRemnants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteRemnants.Location = new System.Drawing.Point(3, 55);
            this.btnDeleteRemnants.Name = "btnDeleteRemnants";
            this.btnDeleteRemnants.Size = new System.Drawing.Size(101, 46);
            this.btnDeleteRemnants.TabIndex = 4;
            this.btnDeleteRemnants.Text = "Delete ALL Remnant Lines";
            this.btnDeleteRemnants.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDeleteRemnants.UseVisualStyleBackColor = true;
            this.btnDeleteRemnants.Click += new System.EventHandler(this.DeleteAllRemnantsClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(78, 399);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(63, 32);
            this.ttRemnant.SetToolTip(this.btnOK, "Save Remnant Properties and Exit Remnant Edit Mode");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.ExitRemnantClick);
            // 
            // gbPinNest
            // 
            this.gbPinNest.Controls.Add(this.gbSlabSelect);
            this.gbPinNest.Controls.Add(this.gbCursor);
            this.gbPinNest.Controls.Add(this.tableLayoutPanel3);
            this.gbPinNest.Location = new System.Drawing.Point(0, 125);
            this.gbPinNest.Name = "gbPinNest";
            this.gbPinNest.Size = new System.Drawing.Size(220, 271);
            this.gbPinNest.TabIndex = 7;
            this.gbPinNest.TabStop = false;
            this.gbPinNest.Text = "Data";
            // 
            // gbSlabSelect
            // 
            this.gbSlabSelect.Controls.Add(this.tableLayoutPanel2);
            this.gbSlabSelect.Location = new System.Drawing.Point(3, 19);
            this.gbSlabSelect.Name = "gbSlabSelect";
            this.gbSlabSelect.Size = new System.Drawing.Size(194, 38);
            this.gbSlabSelect.TabIndex = 52;
            this.gbSlabSelect.TabStop = false;
            this.gbSlabSelect.Text = "Slab Selection";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel2.Controls.Add(this.cbSnapGrid, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblCursorPosition, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 15);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(185, 20);
            this.tableLayoutPanel2.TabIndex = 52;
            // 
            // cbSnapGrid
            // 
            this.cbSnapGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSnapGrid.Location = new System.Drawing.Point(3, 3);
            this.cbSnapGrid.Name = "cbSnapGrid";
            this.cbSnapGrid.Size = new System.Drawing.Size(77, 14);
            this.cbSnapGrid.TabIndex = 53;
            this.cbSnapGrid.Text = "Snap Grid";
            this.cbSnapGrid.UseVisualStyleBackColor = true;
            this.cbSnapGrid.CheckedChanged += new System.EventHandler(this.GridChecked);
            // 
            // lblCursorPosition
            // 
            this.lblCursorPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCursorPosition.Location = new System.Drawing.Point(86, 0);
            this.lblCursorPosition.Name = "lblCursorPosition";
            this.lblCursorPosition.Size = new System.Drawing.Size(96, 20);
            this.lblCursorPosition.TabIndex = 75;
            this.lblCursorPosition.Text = "lblCursorPosition";
            this.lblCursorPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGridX
            // 
            this.tbGridX.Location = new System.Drawing.Point(97, 71);
            this.tbGridX.Name = "tbGridX";
            this.tbGridX.Size = new System.Drawing.Size(99, 22);
            this.tbGridX.TabIndex = 61;
            this.tbGridX.TextChanged += new System.EventHandler(this.GridSizeChanged);
            // 
            // gbCursor
            // 
            this.gbCursor.Controls.Add(this.lblX);
            this.gbCursor.Controls.Add(this.lblY);
            this.gbCursor.Controls.Add(this.lblLineLength_D);
            this.gbCursor.Controls.Add(this.lblLineLength_S);
            this.gbCursor.Controls.Add(this.lblShowLineLengthTitle);
            this.gbCursor.Controls.Add(this.lblDisplayGridValue);
            this.gbCursor.Controls.Add(this.tbGridX);
            this.gbCursor.Location = new System.Drawing.Point(0, 113);
            this.gbCursor.Name = "gbCursor";
            this.gbCursor.Size = new System.Drawing.Size(200, 97);
            this.gbCursor.TabIndex = 52;
            this.gbCursor.TabStop = false;
            this.gbCursor.Text = "Cursor Position";
            this.ttRemnant.SetToolTip(this.gbCursor, "Informational usage only");
            // 
            // lblX
            // 
            this.lblX.AutoSize = true;
            this.lblX.Location = new System.Drawing.Point(140, 12);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(57, 13);
            this.lblX.TabIndex = 64;
            this.lblX.Text = "lblCursorX";
            // 
            // lblY
            // 
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(140, 25);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(57, 13);
            this.lblY.TabIndex = 65;
            this.lblY.Text = "lblCursorY";
            // 
            // lblLineLength_D
            // 
            this.lblLineLength_D.AutoSize = true;
            this.lblLineLength_D.Location = new System.Drawing.Point(140, 57);
            this.lblLineLength_D.Name = "lblLineLength_D";
            this.lblLineLength_D.Size = new System.Drawing.Size(44, 13);
            this.lblLineLength_D.TabIndex = 78;
            this.lblLineLength_D.Text = "length_D";
            // 
            // lblLineLength_S
            // 
            this.lblLineLength_S.AutoSize = true;
            this.lblLineLength_S.Location = new System.Drawing.Point(140, 44);
            this.lblLineLength_S.Name = "lblLineLength_S";
            this.lblLineLength_S.Size = new System.Drawing.Size(44, 13);
            this.lblLineLength_S.TabIndex = 77;
            this.lblLineLength_S.Text = "length_S";
            // 
            // lblShowLineLengthTitle
            // 
            this.lblShowLineLengthTitle.AutoSize = true;
            this.lblShowLineLengthTitle.Location = new System.Drawing.Point(8, 44);
            this.lblShowLineLengthTitle.Name = "lblShowLineLengthTitle";
            this.lblShowLineLengthTitle.Size = new System.Drawing.Size(86, 13);
            this.lblShowLineLengthTitle.TabIndex = 76;
            this.lblShowLineLengthTitle.Text = "Remnant Length";
            // 
            // lblDisplayGridValue
            // 
            this.lblDisplayGridValue.AutoSize = true;
            this.lblDisplayGridValue.Location = new System.Drawing.Point(8, 76);
            this.lblDisplayGridValue.Name = "lblDisplayGridValue";
            this.lblDisplayGridValue.Size = new System.Drawing.Size(70, 13);
            this.lblDisplayGridValue.TabIndex = 74;
            this.lblDisplayGridValue.Text = "Snap Grid ";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48F));
            this.tableLayoutPanel3.Controls.Add(this.lblSlabNumberList, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tbSlabNumListDisplay, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblRemnantLength, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblRemnantGrid, 0, 2);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 62);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(194, 53);
            this.tableLayoutPanel3.TabIndex = 69;
            // 
            // lblSlabNumberList
            // 
            this.lblSlabNumberList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSlabNumberList.Location = new System.Drawing.Point(3, 0);
            this.lblSlabNumberList.Name = "lblSlabNumberList";
            this.lblSlabNumberList.Size = new System.Drawing.Size(96, 17);
            this.lblSlabNumberList.TabIndex = 74;
            this.lblSlabNumberList.Text = "Slab #";
            this.lblSlabNumberList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSlabNumListDisplay
            // 
            this.tbSlabNumListDisplay.Location = new System.Drawing.Point(105, 3);
            this.tbSlabNumListDisplay.Multiline = true;
            this.tbSlabNumListDisplay.Name = "tbSlabNumListDisplay";
            this.tbSlabNumListDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSlabNumListDisplay.Size = new System.Drawing.Size(86, 11);
            this.tbSlabNumListDisplay.TabIndex = 0;
            this.tbSlabNumListDisplay.TextChanged += new System.EventHandler(this.SlabNumListDisplayChanged);
            // 
            // lblRemnantLength
            // 
            this.lblRemnantLength.AutoSize = true;
            this.lblRemnantLength.Location = new System.Drawing.Point(3, 25);
            this.lblRemnantLength.Name = "lblRemnantLength";
            this.lblRemnantLength.Size = new System.Drawing.Size(79, 13);
            this.lblRemnantLength.TabIndex = 76;
            this.lblRemnantLength.Text = "# of remnants";
            // 
            // lblRemnantGrid
            // 
            this.lblRemnantGrid.AutoSize = true;
            this.lblRemnantGrid.Location = new System.Drawing.Point(3, 47);
            this.lblRemnantGrid.Name = "lblRemnantGrid";
            this.lblRemnantGrid.Size = new System.Drawing.Size(70, 13);
            this.lblRemnantGrid.TabIndex = 74;
            this.lblRemnantGrid.Text = "Value";
            // 
            // Remnant
            // 
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbPinNest);
            this.Controls.Add(this.gbRemnant);
            this.Name = "Remnant";
            this.Size = new System.Drawing.Size(221, 452);
            this.gbRemnant.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbPinNest.ResumeLayout(false);
            this.gbSlabSelect.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gbCursor.ResumeLayout(false);
            this.gbCursor.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
