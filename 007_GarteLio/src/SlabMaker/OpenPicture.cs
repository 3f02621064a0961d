/*
 * Shows a borderless dialog that offers three picture sources, each a group holding a button and a
 * line of description. Clicking a source button records it in WhichButton and closes with OK.
 * Close or Escape closes with Cancel, since btnClose is the CancelButton and carries that result.
 * Pressing on the panel moves the window in place of the missing title bar.
 */
using System;
using System.Windows.Forms;

namespace SlabMaker {
	public class OpenPicture : Form {
		public enum ButtonSelected { TakePicture, LoadStandard, OpenBitmap };
		/// <summary>
		/// Starts as TakePicture, the first enum value, until a button is pressed, so read it only
		/// when the dialog returned OK.
		/// </summary>
		private ButtonSelected buttonSelected;
		private System.ComponentModel.IContainer components;
		private Button btnTakePicture;
		private Button btnLoadStandard;
		private Button btnOpenBitmap;
		private Button btnClose;
		private GroupBox grpTakePicture;
		private GroupBox grpLoadStandard;
		private GroupBox grpOpenBitmap;
		private Label lblTakePicture;
		private Label lblLoadStandard;
		private Label lblOpenBitmap;
		private Panel panel;

		public ButtonSelected WhichButton {
			get { return buttonSelected; }
			set { buttonSelected = value; } }

		public OpenPicture() { InitializeComponent(); }

		private void btnTakePicture_Click(object sender, EventArgs e) {
			Choose(ButtonSelected.TakePicture); }
		private void btnLoadStandard_Click(object sender, EventArgs e) {
			Choose(ButtonSelected.LoadStandard); }
		private void btnOpenBitmap_Click(object sender, EventArgs e) {
			Choose(ButtonSelected.OpenBitmap); }

		/// <summary>
		/// Records the chosen source and closes the window with OK.
		/// </summary>
		private void Choose(ButtonSelected selected) {
			buttonSelected = selected;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The window has no title bar: pressing on its panel drags it as a caption would.
		/// </summary>
		private void panel_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left)
				return;
			// Mouse capture is released so the caption press sent below can start the system's
			// move loop.
			panel.Capture = false;
			Message caption = Message.Create(Handle, 0xA1, (IntPtr)2, IntPtr.Zero);	// WM_NCLBUTTONDOWN on HTCAPTION
			WndProc(ref caption);
		}

		private void btnClose_Click(object sender, EventArgs e) { Close(); return; }

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while the three sources and Close are added to a panel that fills
		/// the 300 by 300 client area.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panel = new Panel();
			this.grpTakePicture = new GroupBox();
			this.grpLoadStandard = new GroupBox();
			this.grpOpenBitmap = new GroupBox();
			this.btnTakePicture = new Button();
			this.btnLoadStandard = new Button();
			this.btnOpenBitmap = new Button();
			this.lblTakePicture = new Label();
			this.lblLoadStandard = new Label();
			this.lblOpenBitmap = new Label();
			this.btnClose = new Button();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			SetUpSource(this.grpTakePicture, this.btnTakePicture, this.lblTakePicture, 10, "Take Picture", "Photograph the slab with the camera.", btnTakePicture_Click);
			SetUpSource(this.grpLoadStandard, this.btnLoadStandard, this.lblLoadStandard, 95, "Load Standard", "Open a picture that is already calibrated.", btnLoadStandard_Click);
			SetUpSource(this.grpOpenBitmap, this.btnOpenBitmap, this.lblOpenBitmap, 180, "Open Bitmap", "Open a photo file and calibrate it.", btnOpenBitmap_Click);
			this.btnClose.Name = "btnClose";
			this.btnClose.Text = "Close";
			this.btnClose.Location = new System.Drawing.Point(200, 265);
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Click += new EventHandler(btnClose_Click);
			this.panel.Dock = DockStyle.Fill;
			this.panel.BorderStyle = BorderStyle.FixedSingle;
			this.panel.Name = "panel";
			this.panel.Controls.Add(this.grpTakePicture);
			this.panel.Controls.Add(this.grpLoadStandard);
			this.panel.Controls.Add(this.grpOpenBitmap);
			this.panel.Controls.Add(this.btnClose);
			this.panel.MouseDown += new MouseEventHandler(panel_MouseDown);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.Add(this.panel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "OpenPicture";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Open Picture";
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// One source: a group holding its button and a line that says what it does.
		/// </summary>
		private static void SetUpSource(GroupBox group, Button button, Label label, int top, string text, string description, EventHandler click) {
			// Spaces are dropped from control names, so "Take Picture" gives btnTakePicture,
			// lblTakePicture and grpTakePicture.
			button.Name = "btn" + text.Replace(" ", "");
			button.Text = text;
			button.Location = new System.Drawing.Point(10, 18);
			button.Size = new System.Drawing.Size(100, 25);
			button.Click += click;
			label.Name = "lbl" + text.Replace(" ", "");
			label.Text = description;
			label.Location = new System.Drawing.Point(10, 48);
			label.Size = new System.Drawing.Size(255, 20);
			group.Name = "grp" + text.Replace(" ", "");
			group.Text = text;
			// Tops of 10, 95 and 180 with a height of 75 leave 10-pixel gaps. The last group ends
			// at 255, above Close at 265.
			group.Location = new System.Drawing.Point(10, top);
			group.Size = new System.Drawing.Size(275, 75);
			group.Controls.Add(button);
			group.Controls.Add(label);
		}
	}
}
