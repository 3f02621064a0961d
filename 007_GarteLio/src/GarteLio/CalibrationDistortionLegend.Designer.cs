namespace GarteLio
{
    partial class CalibrationDistortionLegend
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.valuesTable = new System.Windows.Forms.TableLayoutPanel();
            this.directionTable = new System.Windows.Forms.TableLayoutPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.minimumCaptionLabel = new System.Windows.Forms.Label();
            this.maximumCaptionLabel = new System.Windows.Forms.Label();
            this.gradientCaptionLabel = new System.Windows.Forms.Label();
            this.minimumLabel = new RenveNex.LabelUnits();
            this.maximumLabel = new RenveNex.LabelUnits();
            this.gradientPictureBox = new System.Windows.Forms.PictureBox();
            this.directionLabel = new System.Windows.Forms.Label();
            this.directionValueLabel = new RenveNex.LabelUnits();
            this.directionUnitsLabel = new RenveNex.LabelUnits();
            this.arrowPictureBox = new System.Windows.Forms.PictureBox();
            this.arrowCaptionLabel = new System.Windows.Forms.Label();
            this.layoutTable.SuspendLayout();
            this.valuesTable.SuspendLayout();
            this.directionTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradientPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutTable: values block and direction block; Orientation places them.
            // 
            this.layoutTable.ColumnCount = 2;
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowCount = 2;
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.layoutTable.Controls.Add(this.valuesTable, 0, 0);
            this.layoutTable.Controls.Add(this.directionTable, 1, 0);
            this.layoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTable.Name = "layoutTable";
            // 
            // valuesTable: captions over minimum, maximum and the gradient.
            // 
            this.valuesTable.ColumnCount = 3;
            this.valuesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.valuesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.valuesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 384F));
            this.valuesTable.RowCount = 3;
            this.valuesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.valuesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.valuesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.valuesTable.Controls.Add(this.titleLabel, 0, 0);
            this.valuesTable.SetColumnSpan(this.titleLabel, 3);
            this.valuesTable.Controls.Add(this.minimumCaptionLabel, 0, 1);
            this.valuesTable.Controls.Add(this.maximumCaptionLabel, 1, 1);
            this.valuesTable.Controls.Add(this.gradientCaptionLabel, 2, 1);
            this.valuesTable.Controls.Add(this.minimumLabel, 0, 2);
            this.valuesTable.Controls.Add(this.maximumLabel, 1, 2);
            this.valuesTable.Controls.Add(this.gradientPictureBox, 2, 2);
            this.valuesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuesTable.Name = "valuesTable";
            // 
            // directionTable: direction text and value over the arrow.
            // 
            this.directionTable.ColumnCount = 1;
            this.directionTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 683F));
            this.directionTable.RowCount = 2;
            this.directionTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.directionTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.directionTable.Controls.Add(this.directionLabel, 0, 0);
            this.directionTable.Controls.Add(this.directionValueLabel, 0, 1);
            this.directionTable.Controls.Add(this.arrowPictureBox, 0, 1);
            this.directionTable.Controls.Add(this.arrowCaptionLabel, 0, 1);
            this.directionTable.Controls.Add(this.directionUnitsLabel, 0, 1);
            this.directionTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionTable.Name = "directionTable";
            // 
            // labels
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Text = "Distortion";
            this.minimumCaptionLabel.AutoSize = true;
            this.minimumCaptionLabel.Name = "minimumCaptionLabel";
            this.maximumCaptionLabel.AutoSize = true;
            this.maximumCaptionLabel.Name = "maximumCaptionLabel";
            this.gradientCaptionLabel.AutoSize = true;
            this.gradientCaptionLabel.Name = "gradientCaptionLabel";
            this.minimumLabel.Name = "minimumLabel";
            this.maximumLabel.Name = "maximumLabel";
            this.directionLabel.Name = "directionLabel";
            this.directionValueLabel.Name = "directionValueLabel";
            this.directionUnitsLabel.Name = "directionUnitsLabel";
            this.arrowCaptionLabel.Name = "arrowCaptionLabel";
            // 
            // pictures (blank)
            // 
            this.gradientPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPictureBox.Name = "gradientPictureBox";
            this.gradientPictureBox.TabStop = false;
            this.arrowPictureBox.Name = "arrowPictureBox";
            this.arrowPictureBox.TabStop = false;
            // 
            // CalibrationDistortionLegend
            // 
            this.Controls.Add(this.layoutTable);
            this.Name = "CalibrationDistortionLegend";
            this.Size = new System.Drawing.Size(694, 90);
            this.layoutTable.ResumeLayout(false);
            this.valuesTable.ResumeLayout(false);
            this.valuesTable.PerformLayout();
            this.directionTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gradientPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
