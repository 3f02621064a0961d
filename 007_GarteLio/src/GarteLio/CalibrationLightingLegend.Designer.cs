namespace GarteLio
{
    partial class CalibrationLightingLegend
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.darkCaptionLabel = new System.Windows.Forms.Label();
            this.brightCaptionLabel = new System.Windows.Forms.Label();
            this.gradientPictureBox = new System.Windows.Forms.PictureBox();
            this.maxDarkLabel = new System.Windows.Forms.Label();
            this.maxBrightLabel = new System.Windows.Forms.Label();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.layoutTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradientPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutTable: title, captions, gradient (no picture here), values and units.
            // 
            this.layoutTable.ColumnCount = 3;
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.layoutTable.RowCount = 4;
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.Controls.Add(this.titleLabel, 0, 0);
            this.layoutTable.SetColumnSpan(this.titleLabel, 3);
            this.layoutTable.Controls.Add(this.darkCaptionLabel, 0, 1);
            this.layoutTable.Controls.Add(this.brightCaptionLabel, 2, 1);
            this.layoutTable.Controls.Add(this.gradientPictureBox, 0, 2);
            this.layoutTable.SetColumnSpan(this.gradientPictureBox, 3);
            this.layoutTable.Controls.Add(this.maxDarkLabel, 0, 3);
            this.layoutTable.Controls.Add(this.unitsLabel, 1, 3);
            this.layoutTable.Controls.Add(this.maxBrightLabel, 2, 3);
            this.layoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTable.Name = "layoutTable";
            // 
            // labels
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Text = "Lighting";
            this.darkCaptionLabel.AutoSize = true;
            this.darkCaptionLabel.Name = "darkCaptionLabel";
            this.darkCaptionLabel.Text = "Darker";
            this.brightCaptionLabel.AutoSize = true;
            this.brightCaptionLabel.Name = "brightCaptionLabel";
            this.brightCaptionLabel.Text = "Brighter";
            this.maxDarkLabel.AutoSize = true;
            this.maxDarkLabel.Name = "maxDarkLabel";
            this.maxBrightLabel.AutoSize = true;
            this.maxBrightLabel.Name = "maxBrightLabel";
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Text = "%";
            // 
            // gradientPictureBox
            // 
            this.gradientPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPictureBox.Name = "gradientPictureBox";
            this.gradientPictureBox.TabStop = false;
            // 
            // CalibrationLightingLegend
            // 
            this.Controls.Add(this.layoutTable);
            this.Name = "CalibrationLightingLegend";
            this.Size = new System.Drawing.Size(300, 90);
            this.layoutTable.ResumeLayout(false);
            this.layoutTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradientPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
