namespace GarteLio;

partial class CalibrationInfo
{
    /// <summary>
    /// The status line over the results: the colour ratings (red, green, blue, gray card), the grid
    /// lines found (or their counts when a line count is wrong), and the distortion of each colour.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        mainFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
        resultsTable = new System.Windows.Forms.TableLayoutPanel();
        grayRatingTable = new System.Windows.Forms.TableLayoutPanel();
        gridLinesTable = new System.Windows.Forms.TableLayoutPanel();
        distortionTable = new System.Windows.Forms.TableLayoutPanel();
        verticalLinesTable = new System.Windows.Forms.TableLayoutPanel();
        redDistortionTable = new System.Windows.Forms.TableLayoutPanel();
        gridErrorTable = new System.Windows.Forms.TableLayoutPanel();
        missingGrayCardTable = new System.Windows.Forms.TableLayoutPanel();
        blueMinPanel = new System.Windows.Forms.Panel();
        horizontalMaxPanel = new System.Windows.Forms.Panel();
        horizontalMinPanel = new System.Windows.Forms.Panel();
        distortionPanel = new System.Windows.Forms.Panel();
        blueMinRatingPanel = new System.Windows.Forms.Panel();
        verticalMaxPanel = new System.Windows.Forms.Panel();
        verticalMinPanel = new System.Windows.Forms.Panel();
        redMaxPanel = new System.Windows.Forms.Panel();
        redMinPanel = new System.Windows.Forms.Panel();
        greenMaxPanel = new System.Windows.Forms.Panel();
        greenMinPanel = new System.Windows.Forms.Panel();
        resultsPanel = new System.Windows.Forms.Panel();
        statusLabel = new System.Windows.Forms.Label();
        blueMaxLabel = new System.Windows.Forms.Label();
        blueMinLabel = new System.Windows.Forms.Label();
        redValueLabel = new System.Windows.Forms.Label();
        greenValueLabel = new System.Windows.Forms.Label();
        grayValueLabel = new System.Windows.Forms.Label();
        blueValueLabel = new System.Windows.Forms.Label();
        blueRatingLabel = new System.Windows.Forms.Label();
        grayCardLabel = new System.Windows.Forms.Label();
        horizontalMaxLabel = new System.Windows.Forms.Label();
        horizontalMinLabel = new System.Windows.Forms.Label();
        distortionTitleLabel = new System.Windows.Forms.Label();
        distortionCaptionLabel = new System.Windows.Forms.Label();
        greenMinLabel = new System.Windows.Forms.Label();
        greenMaxLabel = new System.Windows.Forms.Label();
        verticalMinLabel = new System.Windows.Forms.Label();
        verticalMaxLabel = new System.Windows.Forms.Label();
        redMinLabel = new System.Windows.Forms.Label();
        redMaxLabel = new System.Windows.Forms.Label();
        greenRatingButton = new System.Windows.Forms.Button();
        redRatingButton = new System.Windows.Forms.Button();
        verticalLineCountLabel = new RenveNex.LabelUnits();
        horizontalLineCountLabel = new RenveNex.LabelUnits();
        SuspendLayout();
        // verticalMinPanel
        verticalMinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        verticalMinLabel.Name = "verticalMinLabel";
        verticalMinPanel.Controls.Add(verticalMinLabel);
        verticalMinPanel.Name = "verticalMinPanel";
        verticalMinPanel.Size = new System.Drawing.Size(110, 24);
        // verticalMaxPanel
        verticalMaxLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        verticalMaxLabel.Name = "verticalMaxLabel";
        verticalMaxPanel.Controls.Add(verticalMaxLabel);
        verticalMaxPanel.Name = "verticalMaxPanel";
        verticalMaxPanel.Size = new System.Drawing.Size(110, 24);
        // horizontalMinPanel
        horizontalMinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        horizontalMinLabel.Name = "horizontalMinLabel";
        horizontalMinPanel.Controls.Add(horizontalMinLabel);
        horizontalMinPanel.Name = "horizontalMinPanel";
        horizontalMinPanel.Size = new System.Drawing.Size(110, 24);
        // horizontalMaxPanel
        horizontalMaxLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        horizontalMaxLabel.Name = "horizontalMaxLabel";
        horizontalMaxPanel.Controls.Add(horizontalMaxLabel);
        horizontalMaxPanel.Name = "horizontalMaxPanel";
        horizontalMaxPanel.Size = new System.Drawing.Size(110, 24);
        // distortionPanel
        distortionCaptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        distortionCaptionLabel.Name = "distortionCaptionLabel";
        distortionPanel.Controls.Add(distortionCaptionLabel);
        distortionPanel.Name = "distortionPanel";
        distortionPanel.Size = new System.Drawing.Size(110, 24);
        // redMinPanel
        redMinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        redMinLabel.Name = "redMinLabel";
        redMinPanel.Controls.Add(redMinLabel);
        redMinPanel.Name = "redMinPanel";
        redMinPanel.Size = new System.Drawing.Size(110, 24);
        // redMaxPanel
        redMaxLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        redMaxLabel.Name = "redMaxLabel";
        redMaxPanel.Controls.Add(redMaxLabel);
        redMaxPanel.Name = "redMaxPanel";
        redMaxPanel.Size = new System.Drawing.Size(110, 24);
        // greenMinPanel
        greenMinLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        greenMinLabel.Name = "greenMinLabel";
        greenMinPanel.Controls.Add(greenMinLabel);
        greenMinPanel.Name = "greenMinPanel";
        greenMinPanel.Size = new System.Drawing.Size(110, 24);
        // greenMaxPanel
        greenMaxLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        greenMaxLabel.Name = "greenMaxLabel";
        greenMaxPanel.Controls.Add(greenMaxLabel);
        greenMaxPanel.Name = "greenMaxPanel";
        greenMaxPanel.Size = new System.Drawing.Size(110, 24);
        // blueMinRatingPanel: the colour of the blue minimum's rating
        blueMinRatingPanel.Name = "blueMinRatingPanel";
        blueMinRatingPanel.Size = new System.Drawing.Size(24, 24);
        blueMaxLabel.AutoSize = true;
        blueMaxLabel.Name = "blueMaxLabel";
        // blueMinPanel: the label keeps its designed width, the panel some margin beside it
        blueMinLabel.AutoSize = false;
        blueMinLabel.Dock = System.Windows.Forms.DockStyle.Left;
        blueMinLabel.Name = "blueMinLabel";
        blueMinLabel.Size = new System.Drawing.Size(90, 24);
        blueMinPanel.Controls.Add(blueMinLabel);
        blueMinPanel.Name = "blueMinPanel";
        blueMinPanel.Size = new System.Drawing.Size(110, 24);
        redValueLabel.AutoSize = true;
        redValueLabel.Name = "redValueLabel";
        greenValueLabel.AutoSize = true;
        greenValueLabel.Name = "greenValueLabel";
        blueValueLabel.AutoSize = true;
        blueValueLabel.Name = "blueValueLabel";
        grayValueLabel.AutoSize = true;
        grayValueLabel.Name = "grayValueLabel";
        grayCardLabel.AutoSize = true;
        grayCardLabel.Name = "grayCardLabel";
        distortionTitleLabel.AutoSize = true;
        distortionTitleLabel.Name = "distortionTitleLabel";
        blueRatingLabel.AutoSize = true;
        blueRatingLabel.Name = "blueRatingLabel";
        distortionTitleLabel.Text = "Distortion";
        greenRatingButton.Name = "greenRatingButton";
        greenRatingButton.Size = new System.Drawing.Size(24, 24);
        redRatingButton.Name = "redRatingButton";
        redRatingButton.Size = new System.Drawing.Size(24, 24);
        verticalLineCountLabel.AutoSize = true;
        verticalLineCountLabel.Name = "verticalLineCountLabel";
        verticalLineCountLabel.Visible = false;
        horizontalLineCountLabel.AutoSize = true;
        horizontalLineCountLabel.Name = "horizontalLineCountLabel";
        horizontalLineCountLabel.Visible = false;
        // grayRatingTable
        grayRatingTable.AutoSize = true;
        grayRatingTable.ColumnCount = 2;
        grayRatingTable.Name = "grayRatingTable";
        grayRatingTable.Controls.Add(grayCardLabel, 0, 0);
        grayRatingTable.Controls.Add(grayValueLabel, 1, 0);
        // verticalLinesTable
        verticalLinesTable.AutoSize = true;
        verticalLinesTable.ColumnCount = 2;
        verticalLinesTable.Name = "verticalLinesTable";
        verticalLinesTable.Controls.Add(verticalMinPanel, 0, 0);
        verticalLinesTable.Controls.Add(verticalMaxPanel, 1, 0);
        // gridLinesTable
        gridLinesTable.AutoSize = true;
        gridLinesTable.ColumnCount = 3;
        gridLinesTable.Name = "gridLinesTable";
        gridLinesTable.Controls.Add(verticalLinesTable, 0, 0);
        gridLinesTable.Controls.Add(horizontalMinPanel, 1, 0);
        gridLinesTable.Controls.Add(horizontalMaxPanel, 2, 0);
        // gridErrorTable
        gridErrorTable.AutoSize = true;
        gridErrorTable.ColumnCount = 2;
        gridErrorTable.Name = "gridErrorTable";
        gridErrorTable.Controls.Add(horizontalLineCountLabel, 0, 0);
        gridErrorTable.Controls.Add(verticalLineCountLabel, 1, 0);
        gridErrorTable.Visible = false;
        // redDistortionTable
        redDistortionTable.AutoSize = true;
        redDistortionTable.ColumnCount = 2;
        redDistortionTable.Name = "redDistortionTable";
        redDistortionTable.Controls.Add(redMinPanel, 0, 0);
        redDistortionTable.Controls.Add(redMaxPanel, 1, 0);
        // distortionTable
        distortionTable.AutoSize = true;
        distortionTable.ColumnCount = 2;
        distortionTable.Name = "distortionTable";
        distortionTable.Controls.Add(distortionTitleLabel, 0, 0);
        distortionTable.Controls.Add(distortionPanel, 1, 0);
        distortionTable.Controls.Add(redDistortionTable, 0, 1);
        distortionTable.Controls.Add(greenMinPanel, 1, 1);
        distortionTable.Controls.Add(greenMaxPanel, 0, 2);
        distortionTable.Controls.Add(blueMinPanel, 1, 2);
        distortionTable.Controls.Add(blueMinRatingPanel, 0, 3);
        distortionTable.Controls.Add(blueMaxLabel, 1, 3);
        // missingGrayCardTable
        missingGrayCardTable.AutoSize = true;
        missingGrayCardTable.ColumnCount = 1;
        missingGrayCardTable.Name = "missingGrayCardTable";
        missingGrayCardTable.Visible = false;
        // resultsTable
        resultsTable.AutoSize = true;
        resultsTable.ColumnCount = 4;
        resultsTable.Name = "resultsTable";
        resultsTable.Controls.Add(redRatingButton, 0, 0);
        resultsTable.Controls.Add(redValueLabel, 1, 0);
        resultsTable.Controls.Add(greenRatingButton, 2, 0);
        resultsTable.Controls.Add(greenValueLabel, 3, 0);
        resultsTable.Controls.Add(blueRatingLabel, 0, 1);
        resultsTable.Controls.Add(blueValueLabel, 1, 1);
        resultsTable.Controls.Add(grayRatingTable, 2, 1);
        resultsTable.Controls.Add(gridLinesTable, 0, 2);
        resultsTable.SetColumnSpan(gridLinesTable, 4);
        resultsTable.Controls.Add(gridErrorTable, 0, 3);
        resultsTable.SetColumnSpan(gridErrorTable, 4);
        resultsTable.Controls.Add(distortionTable, 0, 4);
        resultsTable.SetColumnSpan(distortionTable, 4);
        resultsTable.Dock = System.Windows.Forms.DockStyle.Fill;
        // resultsPanel
        resultsPanel.AutoSize = true;
        resultsPanel.Controls.Add(resultsTable);
        resultsPanel.Controls.Add(missingGrayCardTable);
        resultsPanel.Name = "resultsPanel";
        // statusLabel
        statusLabel.AutoSize = true;
        statusLabel.Name = "statusLabel";
        statusLabel.Text = "Select an image with a gray target in order to display results.";
        // mainFlowPanel
        mainFlowPanel.Controls.Add(statusLabel);
        mainFlowPanel.Controls.Add(resultsPanel);
        mainFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        mainFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        mainFlowPanel.Name = "mainFlowPanel";
        // CalibrationInfo
        Controls.Add(mainFlowPanel);
        Name = "CalibrationInfo";
        Size = new System.Drawing.Size(480, 320);
        ResumeLayout(false);
        PerformLayout();
    }
}
