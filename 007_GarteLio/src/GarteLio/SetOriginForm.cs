using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarteLio
{
	/// <summary>
	/// Modal yes/no prompt. The caller reads AdjustOrigin after the form closes to learn which
	/// answer was chosen.
	/// </summary>
	public class SetOriginForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private SplitContainer splitContainer;
		private RichTextBox rtbMessage;
		private Label lblPrompt;
		private Button btnYes;
		private Button btnNo;

		public SetOriginForm ()
		{
		}

		public Boolean 
		AdjustOrigin
		{
            get
            {
                return adjustOrigin;
            }
            set
            {
                adjustOrigin = value;
            }
		}

		/// <summary>
		/// Backing field for AdjustOrigin. It stays false until one of the button handlers changes
		/// it.
		/// </summary>
		private Boolean adjustOrigin;

		/// <summary>
		/// Button handlers for the two possible answers. Both lead the caller to read AdjustOrigin.
		/// </summary>
		private void 
		YesButton_Click (Object sender, EventArgs e)
		{
		}

		private void 
		NoButton_Click (Object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void 
		Dispose (Boolean disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void 
		InitializeComponent ()
		{
		}
		#endregion
	}
}
