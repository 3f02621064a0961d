using System;
using System.Windows.Forms;

namespace SlabMaker {
	/// <summary>
	/// Lets the user pick how a slab picture is obtained: take a photo, load a standard image or
	/// open a bitmap file.
	/// </summary>
	public class OpenPicture : Form {
		public enum ButtonSelected { TakePicture, LoadStandard, OpenBitmap };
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

		/// <summary>
		/// The caller reads this after the window closes to learn which source was chosen; it can
		/// also be preset.
		/// </summary>
		public ButtonSelected WhichButton {
			get { return buttonSelected; }
			set { buttonSelected = value; } }

		public OpenPicture() { return; }

		private void btnTakePicture_Click(object sender, EventArgs e) {
			return; }
		private void btnLoadStandard_Click(object sender, EventArgs e) {
			return; }
		private void btnOpenBitmap_Click(object sender, EventArgs e) {
			return; }
		private void panel_MouseDown(object sender, MouseEventArgs e) { return; }

		/// <summary>
		/// Closes the window without changing the recorded button choice.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e) { Close(); return; }

		/// <summary>
		/// This override does not call the base Dispose, so the base form's cleanup is skipped
		/// here.
		/// </summary>
		protected override void Dispose(bool disposing) { return; }

		private void InitializeComponent() {
			return;
		}
	}
}
