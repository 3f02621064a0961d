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
        }

		public event ChangeHandler
		Change
		{
			add
			{
			}
			remove
			{
			}
		}

        private void
        OnRemove()
        {
        }

		public event ChangeHandler
		Remove
		{
			add
			{
			}
			remove
			{
			}
		}

        private void
        OnParameterChange()
        {
        }

		public event ChangeHandler
		ParameterChange
		{
			add
			{
			}
			remove
			{
			}
		}

        private void
        ResizeControls()
        {
        }

        public int
        ControlWidth
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public Color 
        TextColor
        {
            get
            {
                return default(Color);
            }
            set
            {
            }
        }

		public event ExitNotesHandler
		ExitNotes
		{
			add
			{
			}
			remove
			{
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        public GartelioNote
		Note
		{
			get
			{
                return default(GartelioNote);
			}
			set
			{
			}
		}

		[Category("Custom")]
		[Description("The text font")]
		public Font 
		CurrentFont
		{
            get
            {
                return default(Font);
            }
            set
            {
            }
		}

		[Category("Custom")]
		[Description("The text of the note")]
		public string 
		NoteText
		{
            get
            {
                return default(String);
            }
            set
            {
            }
		}

        [Category("Custom")]
        [Description("The width of the notes text box")]
        public int
        NoteTextboxWidth
        {
            get
            {
                return 0;
            }
            set
            {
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

        public NotesControl()
        {
        }

        private void
		InitializeControls()
		{
        }

        public void
        EditNote()
        {
        }

		private void 
		UpdateFontList ()
		{
		}

        private void
		UpdateControlsFromNote()
        { 
		}

		private void 
		UpdateNoteFromControls ()
		{
        }

        private void
		UpdateFont()
        { 
		}

		private void 
		UpdateFontStyle ()
		{
        }

        private void
		SetFontStyle(Boolean enabled, FontStyle style)
        { 
		}

		private void 
		FontComboBox_SelectedIndexChanged (Object sender, EventArgs e)
		{
		}

		private void 
		NoteTextBox_TextChanged (Object sender, EventArgs e)
		{
        }

		private void 
		ApplyChanges ()
		{
		}

		private void 
		SizeTextBox_ValueChanged (Object sender, EventArgs e)
		{
		}

		private void 
		BoldCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
		}

		private void 
		ItalicCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
		}

		private void 
		UnderlineCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
		}
		
		private void 
		StrikeoutCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
		}

		private void 
		AddButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		RemoveButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		DoneButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		CancelButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		ColorButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		LeaderCheckBox_CheckedChanged (Object sender, EventArgs e)
		{
		}

		private void 
		NotesControl_Load (Object sender, EventArgs e)
		{
		}

		protected override void 
		Dispose (Boolean disposing)
		{
		}

        private void
		InitializeComponent()
        { 
		}
    }
}
