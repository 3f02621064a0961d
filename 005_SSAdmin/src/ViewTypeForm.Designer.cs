namespace SSAdmin {
    public partial class ViewTypeForm : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.systemRadioButton = new System.Windows.Forms.RadioButton();
            this.publicRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.filterTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.gallevanRadioButton = new System.Windows.Forms.RadioButton();
            this.filterTypeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemRadioButton
            // 
            this.systemRadioButton.AutoSize = true;
            this.systemRadioButton.Location = new System.Drawing.Point(6, 63);
            this.systemRadioButton.Name = "systemRadioButton";
            this.systemRadioButton.Size = new System.Drawing.Size(59, 17);
            this.systemRadioButton.TabIndex = 2;
            this.systemRadioButton.Text = "System";
            this.systemRadioButton.UseVisualStyleBackColor = true;
            // 
            // publicRadioButton
            // 
            this.publicRadioButton.AutoSize = true;
            this.publicRadioButton.Location = new System.Drawing.Point(6, 40);
            this.publicRadioButton.Name = "publicRadioButton";
            this.publicRadioButton.Size = new System.Drawing.Size(54, 17);
            this.publicRadioButton.TabIndex = 1;
            this.publicRadioButton.Text = "Public";
            this.publicRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(13, 150);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(181, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // filterTypeGroupBox
            // 
            this.filterTypeGroupBox.Controls.Add(this.systemRadioButton);
            this.filterTypeGroupBox.Controls.Add(this.gallevanRadioButton);
            this.filterTypeGroupBox.Controls.Add(this.publicRadioButton);
            this.filterTypeGroupBox.Location = new System.Drawing.Point(13, 13);
            this.filterTypeGroupBox.Name = "filterTypeGroupBox";
            this.filterTypeGroupBox.Size = new System.Drawing.Size(181, 123);
            this.filterTypeGroupBox.TabIndex = 0;
            this.filterTypeGroupBox.TabStop = false;
            this.filterTypeGroupBox.Text = "View Filter Type";
            // 
            // gallevanRadioButton
            // 
            this.gallevanRadioButton.AutoSize = true;
            this.gallevanRadioButton.Location = new System.Drawing.Point(6, 17);
            this.gallevanRadioButton.Name = "gallevanRadioButton";
            this.gallevanRadioButton.Size = new System.Drawing.Size(67, 17);
            this.gallevanRadioButton.TabIndex = 0;
            this.gallevanRadioButton.Text = "Gallevan";
            this.gallevanRadioButton.UseVisualStyleBackColor = true;
            // 
            // ViewTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(210, 185);
            this.Controls.Add(this.filterTypeGroupBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewTypeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select View Type";
            this.filterTypeGroupBox.ResumeLayout(false);
            this.filterTypeGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton gallevanRadioButton;
        private System.Windows.Forms.RadioButton publicRadioButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.GroupBox filterTypeGroupBox;
        private System.Windows.Forms.RadioButton systemRadioButton;
    }
}
