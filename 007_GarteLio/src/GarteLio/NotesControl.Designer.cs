using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TelbeRo;
using GarviZo;
using ValtaVel;
using CalvoTia;

namespace GarteLio
{
    public partial class NotesControl : UserControl
    {
        private ChangeHandler changeHandler;
        private ChangeHandler removeHandler;
        private ChangeHandler parameterChangeHandler;
        private ExitNotesHandler exitNotesHandler;

        private System.ComponentModel.IContainer components;
        private ComboBox cboFont;
        private TextBox txtNote;
        private Label lblFont;
        private Label lblSize;
        private RenveNex.TextBoxUnits txtSize;
        private CheckBox chkBold;
        private CheckBox chkItalic;
        private CheckBox chkUnderline;
        private Label lblText;
        private Button btnAdd;
        private Button btnRemove;
        private ToolTip toolTip;
        private Button btnDone;
        private Button btnCancel;
        private GroupBox gboxFont;
        private GroupBox gboxActions;
        private GroupBox gboxText;
        private Button btnColor;
        private Panel pnlColor;
        private ColorDialog colorDialog;
        private Label lblColor;
        private CheckBox chkStrikeout;
        private CheckBox chkLeader;
        private TableLayoutPanel tableLayoutMain;
        private TableLayoutPanel tableLayoutFont;

        private void
        RaiseEvent(ChangeHandler handler)
        {
            // Changes made while the controls are being filled from a note are not reported.
            if (!updating)
                handler?.Invoke(this, new StateChangeArgs());
        }

		public event ChangeHandler
		Change
		{
			add
			{
			    changeHandler += value;
			}
			remove
			{
			    changeHandler -= value;
			}
		}

        private void
        OnRemove()
        {
            RaiseEvent(removeHandler);
        }

		public event ChangeHandler
		Remove
		{
			add
			{
			    removeHandler += value;
			}
			remove
			{
			    removeHandler -= value;
			}
		}

        private void
        OnParameterChange()
        {
            RaiseEvent(parameterChangeHandler);
        }

		public event ChangeHandler
		ParameterChange
		{
			add
			{
			    parameterChangeHandler += value;
			}
			remove
			{
			    parameterChangeHandler -= value;
			}
		}

        private void
        ResizeControls()
        {
            txtNote.Width = Math.Max(60, gboxText.ClientSize.Width - txtNote.Left - 6);
        }

        public int
        ControlWidth
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
                ResizeControls();
            }
        }

        public Color 
        TextColor
        {
            get
            {
                return pnlColor.BackColor;
            }
            set
            {
                pnlColor.BackColor = value;
            }
        }

		public event ExitNotesHandler
		ExitNotes
		{
			add
			{
			    exitNotesHandler += value;
			}
			remove
			{
			    exitNotesHandler -= value;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        public GartelioNote
		Note
		{
			get
			{
			    return note;
			}
			set
			{
			    note = value;
			    UpdateControlsFromNote();
			}
		}

		[Category("Custom")]
		[Description("The text font")]
		public Font 
		CurrentFont
		{
            get
            {
                return currentFont;
            }
            set
            {
                fontFamily = value.FontFamily;
                fontSize = value.Size;
                fontStyle = value.Style;
                UpdateFont();
            }
		}

		[Category("Custom")]
		[Description("The text of the note")]
		public string 
		NoteText
		{
            get
            {
                return txtNote.Text;
            }
            set
            {
                txtNote.Text = value;
            }
		}

        [Category("Custom")]
        [Description("The width of the notes text box")]
        public int
        NoteTextboxWidth
        {
            get
            {
                return txtNote.Width;
            }
            set
            {
                txtNote.Width = value;
            }
        }

		private FontFamily fontFamily;
		private GarviZo.Unit.Inch inchUnit;
		private GraphicsUnit graphicsUnit;
		private Single fontSize;
		private readonly Single minFontSize;
		private readonly Single maxFontSize;
		private GraphicsUnit displayUnit;
		private FontStyle fontStyle;
		private GartelioNote note;
		private Font currentFont;
		private Font previousFont;
		private Boolean updating;
		private Boolean editing;

        /// <summary>
        /// A note's font size is a length (inches), typed in the units the user chooses.
        /// </summary>
        public NotesControl()
        {
            minFontSize = 0.05f;
            maxFontSize = 20f;
            InitializeComponent();
            InitializeControls();
        }

        private void
		InitializeControls()
		{
            graphicsUnit = GraphicsUnit.Inch;
            displayUnit = GraphicsUnit.Inch;
            inchUnit = new GarviZo.Unit.Inch(1);
            fontFamily = FontFamily.GenericSansSerif;
            fontSize = 0.5f;
            fontStyle = FontStyle.Regular;
            updating = true;
            UpdateFontList();
            txtSize.Value = new Measurement(fontSize, UnitSelection.Inch);
            updating = false;
            UpdateFont();
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;
        }

        public void
        EditNote()
        {
            editing = true;
            btnAdd.Enabled = false;
            btnRemove.Enabled = true;
            UpdateControlsFromNote();
        }

		private void 
		UpdateFontList ()
		{
            cboFont.Items.Clear();
            foreach (FontFamily family in FontFamily.Families)
                cboFont.Items.Add(family.Name);
            cboFont.SelectedItem = fontFamily.Name;
        }

        private void
		UpdateControlsFromNote()
        {
            if (note == null)
                return;
            updating = true;
            txtNote.Text = note.Text;
            if (note.Font != null)
            {
                fontFamily = note.Font.FontFamily;
                fontSize = note.Font.Size;
                fontStyle = note.Font.Style;
                currentFont = note.Font;
            }
            cboFont.SelectedItem = fontFamily.Name;
            txtSize.Value = new Measurement(fontSize, UnitSelection.Inch);
            chkBold.Checked = (fontStyle & FontStyle.Bold) != 0;
            chkItalic.Checked = (fontStyle & FontStyle.Italic) != 0;
            chkUnderline.Checked = (fontStyle & FontStyle.Underline) != 0;
            chkStrikeout.Checked = (fontStyle & FontStyle.Strikeout) != 0;
            chkLeader.Checked = note.Leader;
            pnlColor.BackColor = note.Color;
            updating = false;
        }

		private void 
		UpdateNoteFromControls ()
		{
            if (note == null)
                return;
            note.Text = txtNote.Text;
            note.Font = currentFont;
            note.Color = pnlColor.BackColor;
            note.Leader = chkLeader.Checked;
        }

        private void
		UpdateFont()
        {
            previousFont = currentFont;
            currentFont = new Font(fontFamily, fontSize, fontStyle, graphicsUnit);
        }

		private void 
		UpdateFontStyle ()
		{
            fontStyle = FontStyle.Regular;
            if (chkBold.Checked) fontStyle |= FontStyle.Bold;
            if (chkItalic.Checked) fontStyle |= FontStyle.Italic;
            if (chkUnderline.Checked) fontStyle |= FontStyle.Underline;
            if (chkStrikeout.Checked) fontStyle |= FontStyle.Strikeout;
            UpdateFont();
        }

        private void
		SetFontStyle(Boolean enabled, FontStyle style)
        {
            if (updating)
                return;
            fontStyle = enabled ? fontStyle | style : fontStyle & ~style;
            UpdateFont();
            ApplyChanges();
        }

		private void 
		FontComboBox_SelectedIndexChanged (Object sender, EventArgs e)
		{
            if (updating || cboFont.SelectedItem == null)
                return;
            fontFamily = new FontFamily((string)cboFont.SelectedItem);
            UpdateFont();
            ApplyChanges();
        }

		private void 
		NoteTextBox_TextChanged (Object sender, EventArgs e)
		{
            if (updating)
                return;
            btnAdd.Enabled = !editing && txtNote.Text.Length > 0;
            ApplyChanges();
        }

		private void 
		ApplyChanges ()
		{
            // The note being edited takes the change; before there is one, the settings are the
            // parameters of the next note.
            if (updating)
                return;
            UpdateNoteFromControls();
            if (editing)
                RaiseEvent(changeHandler);
            else
                OnParameterChange();
        }

		private void 
		SizeTextBox_ValueChanged (Object sender, EventArgs e)
		{
            if (updating || txtSize.Value == null)
                return;
            fontSize = (float)Math.Max(minFontSize, Math.Min(maxFontSize, txtSize.Value.InMillimeters / GarviZo.Unit.Units.inchtomm));
            UpdateFont();
            ApplyChanges();
        }

		private void 
		BoldCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
			SetFontStyle(chkBold.Checked, FontStyle.Bold);
		}

		private void 
		ItalicCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
			SetFontStyle(chkItalic.Checked, FontStyle.Italic);
		}

		private void 
		UnderlineCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
			SetFontStyle(chkUnderline.Checked, FontStyle.Underline);
		}
		
		private void 
		StrikeoutCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
			SetFontStyle(chkStrikeout.Checked, FontStyle.Strikeout);
		}

		private void 
		AddButton_Click (Object sender, EventArgs e)
		{
            note = new GartelioNote();
            editing = true;
            UpdateNoteFromControls();
            btnAdd.Enabled = false;
            btnRemove.Enabled = true;
            RaiseEvent(changeHandler);
		}

		private void 
		RemoveButton_Click (Object sender, EventArgs e)
		{
            OnRemove();
            note = null;
            editing = false;
            updating = true;
            txtNote.Text = string.Empty;
            updating = false;
            btnRemove.Enabled = false;
		}

		private void 
		DoneButton_Click (Object sender, EventArgs e)
		{
            ApplyChanges();
            editing = false;
            exitNotesHandler?.Invoke(this, EventArgs.Empty);
		}

		private void 
		CancelButton_Click (Object sender, EventArgs e)
		{
            editing = false;
            exitNotesHandler?.Invoke(this, EventArgs.Empty);
		}

		private void 
		ColorButton_Click (Object sender, EventArgs e)
		{
            colorDialog.Color = pnlColor.BackColor;
            if (colorDialog.ShowDialog(this) != DialogResult.OK)
                return;
            pnlColor.BackColor = colorDialog.Color;
            ApplyChanges();
		}

		private void 
		LeaderCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
            ApplyChanges();
		}

		private void 
		NotesControl_Load (Object sender, EventArgs e)
		{
            ResizeControls();
		}

		protected override void 
		Dispose (Boolean disposing)
		{
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
		}

        private void
		InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            colorDialog = new ColorDialog();
            lblText = new Label { Name = "lblText", Text = "Text", AutoSize = true, Location = new Point(6, 20) };
            txtNote = new TextBox { Name = "txtNote", Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(50, 16), Size = new Size(200, 60) };
            gboxText = new GroupBox { Name = "gboxText", Text = "Note", Dock = DockStyle.Fill, Height = 90 };
            gboxText.Controls.AddRange(new System.Windows.Forms.Control[] { lblText, txtNote });

            lblFont = new Label { Name = "lblFont", Text = "Font", AutoSize = true, Anchor = AnchorStyles.Left };
            cboFont = new ComboBox { Name = "cboFont", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            lblSize = new Label { Name = "lblSize", Text = "Size", AutoSize = true, Anchor = AnchorStyles.Left };
            txtSize = new RenveNex.TextBoxUnits { Name = "txtSize", Dock = DockStyle.Fill };
            chkBold = new CheckBox { Name = "chkBold", Text = "Bold", AutoSize = true };
            chkItalic = new CheckBox { Name = "chkItalic", Text = "Italic", AutoSize = true };
            chkUnderline = new CheckBox { Name = "chkUnderline", Text = "Underline", AutoSize = true };
            chkStrikeout = new CheckBox { Name = "chkStrikeout", Text = "Strikeout", AutoSize = true };
            lblColor = new Label { Name = "lblColor", Text = "Color", AutoSize = true, Anchor = AnchorStyles.Left };
            pnlColor = new Panel { Name = "pnlColor", BackColor = Color.Black, BorderStyle = BorderStyle.FixedSingle, Size = new Size(40, 20) };
            btnColor = new Button { Name = "btnColor", Text = "...", Size = new Size(30, 23) };
            chkLeader = new CheckBox { Name = "chkLeader", Text = "Leader", AutoSize = true };
            tableLayoutFont = new TableLayoutPanel { Name = "tableLayoutFont", Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 5, AutoSize = true };
            tableLayoutFont.Controls.Add(lblFont, 0, 0);
            tableLayoutFont.Controls.Add(cboFont, 1, 0);
            tableLayoutFont.SetColumnSpan(cboFont, 2);
            tableLayoutFont.Controls.Add(lblSize, 0, 1);
            tableLayoutFont.Controls.Add(txtSize, 1, 1);
            tableLayoutFont.Controls.Add(chkBold, 0, 2);
            tableLayoutFont.Controls.Add(chkItalic, 1, 2);
            tableLayoutFont.Controls.Add(chkUnderline, 0, 3);
            tableLayoutFont.Controls.Add(chkStrikeout, 1, 3);
            tableLayoutFont.Controls.Add(lblColor, 0, 4);
            tableLayoutFont.Controls.Add(pnlColor, 1, 4);
            tableLayoutFont.Controls.Add(btnColor, 2, 4);
            gboxFont = new GroupBox { Name = "gboxFont", Text = "Font", Dock = DockStyle.Fill, AutoSize = true };
            gboxFont.Controls.Add(tableLayoutFont);

            btnAdd = new Button { Name = "btnAdd", Text = "Add", Location = new Point(6, 18), Size = new Size(70, 23) };
            btnRemove = new Button { Name = "btnRemove", Text = "Remove", Location = new Point(82, 18), Size = new Size(70, 23) };
            btnDone = new Button { Name = "btnDone", Text = "Done", Location = new Point(6, 46), Size = new Size(70, 23) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(82, 46), Size = new Size(70, 23) };
            gboxActions = new GroupBox { Name = "gboxActions", Text = "Actions", Dock = DockStyle.Fill, Height = 80 };
            gboxActions.Controls.AddRange(new System.Windows.Forms.Control[] { btnAdd, btnRemove, btnDone, btnCancel, chkLeader });
            chkLeader.Location = new Point(160, 20);

            tableLayoutMain = new TableLayoutPanel { Name = "tableLayoutMain", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 90));
            tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 80));
            tableLayoutMain.Controls.Add(gboxText, 0, 0);
            tableLayoutMain.Controls.Add(gboxFont, 0, 1);
            tableLayoutMain.Controls.Add(gboxActions, 0, 2);
            SuspendLayout();
            Controls.Add(tableLayoutMain);
            Name = "NotesControl";
            Size = new Size(280, 380);
            toolTip.SetToolTip(btnAdd, "Adds the note to the layout");
            toolTip.SetToolTip(btnDone, "Ends note editing");

            cboFont.SelectedIndexChanged += FontComboBox_SelectedIndexChanged;
            txtNote.TextChanged += NoteTextBox_TextChanged;
            txtSize.ValueChanged += SizeTextBox_ValueChanged;
            chkBold.CheckedChanged += BoldCheckBox_CheckedChanged;
            chkItalic.CheckedChanged += ItalicCheckBox_CheckedChanged;
            chkUnderline.CheckedChanged += UnderlineCheckBox_CheckedChanged;
            chkStrikeout.CheckedChanged += StrikeoutCheckBox_CheckedChanged;
            chkLeader.CheckedChanged += LeaderCheckBox_CheckedChanged;
            btnAdd.Click += AddButton_Click;
            btnRemove.Click += RemoveButton_Click;
            btnDone.Click += DoneButton_Click;
            btnCancel.Click += CancelButton_Click;
            btnColor.Click += ColorButton_Click;
            Load += NotesControl_Load;
            Resize += (sender, e) => ResizeControls();
            ResumeLayout(false);
		}
    }
}
