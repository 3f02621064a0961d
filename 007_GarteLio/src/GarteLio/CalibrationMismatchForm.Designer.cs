namespace GarteLio
{
    partial class CalibrationMismatchForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.detailsGroupBox = new System.Windows.Forms.GroupBox();
            this.imageLabel = new System.Windows.Forms.Label();
            this.mismatchLabel = new System.Windows.Forms.Label();
            this.aspectRatioLabel = new System.Windows.Forms.Label();
            this.calibrationHeaderLabel = new System.Windows.Forms.Label();
            this.imageHeaderLabel = new System.Windows.Forms.Label();
            this.mismatchGrid = new System.Windows.Forms.DataGridView();
            this.propertyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.calibrationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.detailsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mismatchGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // imageLabel
            // 
            this.imageLabel.AutoSize = true;
            this.imageLabel.Location = new System.Drawing.Point(12, 12);
            this.imageLabel.Name = "imageLabel";
            // 
            // mismatchLabel
            // 
            this.mismatchLabel.AutoSize = true;
            this.mismatchLabel.Location = new System.Drawing.Point(12, 36);
            this.mismatchLabel.Name = "mismatchLabel";
            // 
            // aspectRatioLabel
            // 
            this.aspectRatioLabel.AutoSize = true;
            this.aspectRatioLabel.Location = new System.Drawing.Point(12, 70);
            this.aspectRatioLabel.Name = "aspectRatioLabel";
            this.aspectRatioLabel.Visible = false;
            // 
            // calibrationHeaderLabel
            // 
            this.calibrationHeaderLabel.AutoSize = true;
            this.calibrationHeaderLabel.Location = new System.Drawing.Point(120, 20);
            this.calibrationHeaderLabel.Name = "calibrationHeaderLabel";
            this.calibrationHeaderLabel.Text = "Calibration";
            // 
            // imageHeaderLabel
            // 
            this.imageHeaderLabel.AutoSize = true;
            this.imageHeaderLabel.Location = new System.Drawing.Point(220, 20);
            this.imageHeaderLabel.Name = "imageHeaderLabel";
            this.imageHeaderLabel.Text = "Image";
            // 
            // mismatchGrid: the form binds a table with the columns "" (named Column1), Cal and Img.
            // 
            this.mismatchGrid.AllowUserToAddRows = false;
            this.mismatchGrid.AutoGenerateColumns = false;
            this.mismatchGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.propertyColumn, this.calibrationColumn, this.imageColumn });
            this.mismatchGrid.Location = new System.Drawing.Point(8, 40);
            this.mismatchGrid.Name = "mismatchGrid";
            this.mismatchGrid.ReadOnly = true;
            this.mismatchGrid.RowHeadersVisible = false;
            this.mismatchGrid.Size = new System.Drawing.Size(320, 120);
            this.propertyColumn.DataPropertyName = "Column1";
            this.propertyColumn.HeaderText = "";
            this.propertyColumn.Name = "propertyColumn";
            this.calibrationColumn.DataPropertyName = "Cal";
            this.calibrationColumn.HeaderText = "Cal";
            this.calibrationColumn.Name = "calibrationColumn";
            this.imageColumn.DataPropertyName = "Img";
            this.imageColumn.HeaderText = "Img";
            this.imageColumn.Name = "imageColumn";
            // 
            // detailsGroupBox
            // 
            this.detailsGroupBox.Controls.Add(this.calibrationHeaderLabel);
            this.detailsGroupBox.Controls.Add(this.imageHeaderLabel);
            this.detailsGroupBox.Controls.Add(this.mismatchGrid);
            this.detailsGroupBox.Location = new System.Drawing.Point(12, 96);
            this.detailsGroupBox.Name = "detailsGroupBox";
            this.detailsGroupBox.Size = new System.Drawing.Size(336, 168);
            this.detailsGroupBox.Text = "Details";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(273, 274);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // CalibrationMismatchForm
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(360, 309);
            this.Controls.Add(this.imageLabel);
            this.Controls.Add(this.mismatchLabel);
            this.Controls.Add(this.aspectRatioLabel);
            this.Controls.Add(this.detailsGroupBox);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CalibrationMismatchForm";
            this.Text = "Calibration Mismatch";
            this.detailsGroupBox.ResumeLayout(false);
            this.detailsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mismatchGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
