namespace GarteLio;

partial class CalibrationDepthForm
{
    /// <summary>
    /// The instructions over the depth list and the loaded thresholds, with OK and Remove below.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        mainTable = new System.Windows.Forms.TableLayoutPanel();
        contentPanel = new System.Windows.Forms.Panel();
        instructionsLabel = new System.Windows.Forms.Label();
        depthComboBox = new System.Windows.Forms.ComboBox();
        thresholdsTextBox = new System.Windows.Forms.RichTextBox();
        buttonTable = new System.Windows.Forms.TableLayoutPanel();
        okButton = new System.Windows.Forms.Button();
        removeButton = new System.Windows.Forms.Button();
        toolTip = new System.Windows.Forms.ToolTip(components);
        mainTable.SuspendLayout();
        contentPanel.SuspendLayout();
        buttonTable.SuspendLayout();
        SuspendLayout();
        // mainTable
        mainTable.ColumnCount = 1;
        mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        mainTable.RowCount = 2;
        mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
        mainTable.Controls.Add(contentPanel, 0, 0);
        mainTable.Controls.Add(buttonTable, 0, 1);
        mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
        mainTable.Name = "mainTable";
        // contentPanel
        contentPanel.Controls.Add(thresholdsTextBox);
        contentPanel.Controls.Add(depthComboBox);
        contentPanel.Controls.Add(instructionsLabel);
        contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        contentPanel.Name = "contentPanel";
        // instructionsLabel
        instructionsLabel.Location = new System.Drawing.Point(8, 8);
        instructionsLabel.Name = "instructionsLabel";
        instructionsLabel.Size = new System.Drawing.Size(360, 44);
        instructionsLabel.Text = "Choose the depth in inches.";
        // depthComboBox
        depthComboBox.Location = new System.Drawing.Point(8, 56);
        depthComboBox.Name = "depthComboBox";
        depthComboBox.Size = new System.Drawing.Size(120, 21);
        depthComboBox.TabIndex = 0;
        // thresholdsTextBox
        thresholdsTextBox.Location = new System.Drawing.Point(8, 84);
        thresholdsTextBox.Name = "thresholdsTextBox";
        thresholdsTextBox.ReadOnly = true;
        thresholdsTextBox.Size = new System.Drawing.Size(360, 60);
        thresholdsTextBox.Visible = false;
        // buttonTable
        buttonTable.ColumnCount = 2;
        buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        buttonTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        buttonTable.RowCount = 1;
        buttonTable.Controls.Add(okButton, 0, 0);
        buttonTable.Controls.Add(removeButton, 1, 0);
        buttonTable.Dock = System.Windows.Forms.DockStyle.Fill;
        buttonTable.Name = "buttonTable";
        // okButton
        okButton.Anchor = System.Windows.Forms.AnchorStyles.None;
        okButton.Name = "okButton";
        okButton.Size = new System.Drawing.Size(90, 26);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.Click += new System.EventHandler(okButton_Click);
        // removeButton
        removeButton.Anchor = System.Windows.Forms.AnchorStyles.None;
        removeButton.Name = "removeButton";
        removeButton.Size = new System.Drawing.Size(90, 26);
        removeButton.TabIndex = 2;
        removeButton.Text = "Remove";
        // CalibrationDepthForm
        AcceptButton = okButton;
        ClientSize = new System.Drawing.Size(380, 200);
        Controls.Add(mainTable);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "CalibrationDepthForm";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Load += new System.EventHandler(CalibrationDepthForm_Load);
        mainTable.ResumeLayout(false);
        contentPanel.ResumeLayout(false);
        buttonTable.ResumeLayout(false);
        ResumeLayout(false);
    }
}
