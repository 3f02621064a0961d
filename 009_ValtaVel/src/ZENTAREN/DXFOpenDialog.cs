/*
 * A file-dialog side panel built on FileDialogControlBase. It shows a "DXF Format" group of three
 * radio buttons, and none of them is checked at start.
 */
using FileDialogExtenders;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENTAREN {
	public partial class DXFOpenDialog : FileDialogControlBase {
		public DXFOpenDialog() {
			InitializeComponent();
			// The Guid is fixed, so every instance carries the same Id.
			this.Id = new Guid("495c1c11-8097-4e58-bcc1-1396bc1a103a");
			this.DisplayName = "Drawing files";
		}

		void ControlBase_VisibleChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// The designer container is released only when called with disposing true, never from a
		/// finalizer path.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.GroupBox DXFFormat;
		private System.Windows.Forms.RadioButton rbTelerik;
		private System.Windows.Forms.RadioButton rbNazdag;
		private System.Windows.Forms.RadioButton rbMaxEnt;
	}

}
