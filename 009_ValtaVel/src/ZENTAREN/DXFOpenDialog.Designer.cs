namespace ZENTAREN {
	partial class DXFOpenDialog {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.DXFFormat = new System.Windows.Forms.GroupBox();
			this.rbMaxEnt = new System.Windows.Forms.RadioButton();
			this.rbNazdag = new System.Windows.Forms.RadioButton();
			this.rbTelerik = new System.Windows.Forms.RadioButton();
			this.DXFFormat.SuspendLayout();
			// 
			// DXFFormat
			// 
			this.DXFFormat.Controls.Add(this.rbMaxEnt);
			this.DXFFormat.Controls.Add(this.rbNazdag);
			this.DXFFormat.Controls.Add(this.rbTelerik);
			this.DXFFormat.Location = new System.Drawing.Point(15, 11);
			this.DXFFormat.Name = "DXFFormat";
			this.DXFFormat.Size = new System.Drawing.Size(150, 83);
			this.DXFFormat.TabIndex = 0;
			this.DXFFormat.TabStop = false;
			this.DXFFormat.Text = "DXF Format";
			// 
			// rbMaxEnt
			// 
			this.rbMaxEnt.Location = new System.Drawing.Point(8, 63);
			this.rbMaxEnt.Name = "rbMaxEnt";
			this.rbMaxEnt.Size = new System.Drawing.Size(104, 16);
			this.rbMaxEnt.TabIndex = 2;
			this.rbMaxEnt.Text = "MaxEnt";
			// 
			// rbNazdag
			// 
			this.rbNazdag.Location = new System.Drawing.Point(8, 42);
			this.rbNazdag.Name = "rbNazdag";
			this.rbNazdag.Size = new System.Drawing.Size(104, 16);
			this.rbNazdag.TabIndex = 1;
			this.rbNazdag.Text = "Nazdag";
			// 
			// rbTelerik
			// 
			this.rbTelerik.Location = new System.Drawing.Point(8, 20);
			this.rbTelerik.Name = "rbTelerik";
			this.rbTelerik.Size = new System.Drawing.Size(104, 16);
			this.rbTelerik.TabIndex = 0;
			this.rbTelerik.Text = "Telerik";
			// 
			// ControlBase
			// 
			this.Controls.Add(this.DXFFormat);
			this.Name = "ControlBase";
			this.Size = new System.Drawing.Size(180, 110);
			this.VisibleChanged += new System.EventHandler(this.ControlBase_VisibleChanged);
			this.DXFFormat.ResumeLayout(false);
		}

		#endregion
	}
}
