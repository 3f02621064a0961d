/*
 * Results panel for a calibration image. For an Ok grid status, SetMapData fills in luminance
 * values, grid line extents and red, green and blue distortion ranges, each with a background
 * colour from Measurement.RatingToColor. For a grid line count error, it swaps in an error table
 * showing the line counts found. The clear and reset methods put back placeholder text and
 * transparent colours, each over a different set of controls. The constructor records the blue
 * minimum label's designed width and its panel margin, which SetMapData uses to size that label,
 * and writes the starting target text into the value labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GarteLio;

public partial class CalibrationInfo : UserControl
{
    /// <summary>
    /// True only while the constructor is running; read through IsInitializing.
    /// </summary>
    private bool initializing;

    /// <summary>
    /// Gray target value; the GrayTarget setter refreshes only grayCardLabel, while the
    /// constructor's UpdateTargetLabels writes the target text into every value label.
    /// </summary>
    private int grayTarget;

    /// <summary>
    /// Designed width of blueMinLabel, captured once after InitializeComponent and restored by
    /// SetMapData.
    /// </summary>
    private int blueMinLabelWidth;

    /// <summary>
    /// Extra width of blueMinPanel beyond blueMinLabel; half of it is added to the label width, so
    /// a 120-wide panel and an 80-wide label give a margin of 40 and a final width of 100.
    /// </summary>
    private int blueMinPanelMargin;

    private CalibrationData2 lastCalibration;

    private bool resizing;

    /// <summary>
    /// Compared with grayTarget by UpdateTargetLabel to choose between a percentage and the word
    /// Gray.
    /// </summary>
    private int defaultGrayTarget;

    private IContainer components;

    private FlowLayoutPanel mainFlowPanel;

    private TableLayoutPanel resultsTable;

    private Label statusLabel;

    private Label blueMaxLabel;

    private Label blueMinLabel;

    private Panel blueMinPanel;

    private Label redValueLabel;

    private Label greenValueLabel;

    private Label grayValueLabel;

    private Label blueValueLabel;

    private Label blueRatingLabel;

    private TableLayoutPanel grayRatingTable;

    private TableLayoutPanel gridLinesTable;

    private Panel horizontalMaxPanel;

    private Label grayCardLabel;

    private Label horizontalMaxLabel;

    private Panel horizontalMinPanel;

    private Label horizontalMinLabel;

    private TableLayoutPanel distortionTable;

    private Label distortionTitleLabel;

    private Panel distortionPanel;

    private Label distortionCaptionLabel;

    private Label greenMinLabel;

    private Label greenMaxLabel;

    private Panel blueMinRatingPanel;

    private TableLayoutPanel verticalLinesTable;

    private Panel verticalMaxPanel;

    private Panel verticalMinPanel;

    private Label verticalMinLabel;

    private Label verticalMaxLabel;

    private TableLayoutPanel redDistortionTable;

    private Panel redMaxPanel;

    private Panel redMinPanel;

    private TableLayoutPanel gridErrorTable;

    private Panel greenMaxPanel;

    private Panel greenMinPanel;

    private Button greenRatingButton;

    private TableLayoutPanel missingGrayCardTable;

    private RenveNex.LabelUnits verticalLineCountLabel;

    private Panel resultsPanel;

    private Label redMinLabel;

    private Label redMaxLabel;

    private RenveNex.LabelUnits horizontalLineCountLabel;

    private Button redRatingButton;

    public int GrayTarget
    {
        get
        {
            return grayTarget;
        }
        set
        {
            grayTarget = value;
            UpdateTargetLabel(grayCardLabel);
        }
    }

    private bool IsInitializing => initializing;

    public CalibrationInfo()
    {
        InitializeComponent();
        initializing = true;
        blueMinLabelWidth = blueMinLabel.Width;
        blueMinPanelMargin = blueMinPanel.Width - blueMinLabelWidth;
        UpdateTargetLabels();
        initializing = false;
    }

    private void UpdateTargetLabels()
    {
        UpdateTargetLabel(blueValueLabel);
        UpdateTargetLabel(grayValueLabel);
        UpdateTargetLabel(verticalMinLabel);
        UpdateTargetLabel(verticalMaxLabel);
        UpdateTargetLabel(horizontalMinLabel);
        UpdateTargetLabel(horizontalMaxLabel);
        UpdateTargetLabel(redMinLabel);
        UpdateTargetLabel(redMaxLabel);
        UpdateTargetLabel(greenMinLabel);
        UpdateTargetLabel(greenMaxLabel);
        UpdateTargetLabel(redValueLabel);
        UpdateTargetLabel(greenValueLabel);
        UpdateTargetLabel(grayCardLabel);
    }

    /// <summary>
    /// Shows the target as a percentage only when it differs from defaultGrayTarget, so a target of
    /// 18 against a different default reads "18%"; an equal target reads "Gray".
    /// </summary>
    private void UpdateTargetLabel(Label label)
    {
        if (defaultGrayTarget != grayTarget)
        {
            label.Text = grayTarget + "%";
        }
        else
        {
            label.Text = "Gray";
        }
    }

    /// <summary>
    /// A null data only hides the results panel. With GridStatus.Ok every value is written; with a
    /// grid line count error the line counts are shown instead. Any other status only makes the
    /// results panel visible and hides the missing gray card table, leaving the previous values in
    /// place.
    /// </summary>
    public void SetMapData(bool inLayoutMode, CalibrationData2 data, FenreLor.Grid.GridStatus gridErrors = FenreLor.Grid.GridStatus.Ok)
    {
        if (data == null)
        {
            resultsPanel.Visible = false;
        }
        else
        {
            resultsPanel.Visible = true;
            missingGrayCardTable.Visible = false;
            if (gridErrors == FenreLor.Grid.GridStatus.Ok)
            {
                gridLinesTable.Visible = true;
                gridErrorTable.Visible = false;
                redValueLabel.Text = data.RedLuminance.ToString();
                redRatingButton.BackColor = GarviZo.Measurement.RatingToColor(data.RedRating);
                greenValueLabel.Text = data.GreenLuminance.ToString();
                greenRatingButton.BackColor = GarviZo.Measurement.RatingToColor(data.GreenRating);
                blueValueLabel.Text = data.BlueLuminance.ToString();
                blueRatingLabel.BackColor = GarviZo.Measurement.RatingToColor(data.BlueRating);
                grayValueLabel.Text = data.GrayLuminance.ToString();
                grayRatingTable.BackColor = GarviZo.Measurement.RatingToColor(data.GrayRating);
                // The int cast drops the fractional part, so 12.7 shows as 12.
                verticalMinLabel.Text = ((int)data.VerticalGridLineMinimum).ToString();
                verticalMinPanel.BackColor = GarviZo.Measurement.RatingToColor(data.VerticalGridLineMinimumRating);
                verticalMaxLabel.Text = ((int)data.VerticalGridLineMaximum).ToString();
                verticalMaxPanel.BackColor = GarviZo.Measurement.RatingToColor(data.VerticalGridLineMaximumRating);
                horizontalMinLabel.Text = ((int)data.HorizontalGridLineMinimum).ToString();
                horizontalMinPanel.BackColor = GarviZo.Measurement.RatingToColor(data.HorizontalGridLineMinimumRating);
                horizontalMaxLabel.Text = ((int)data.HorizontalGridLineMaximum).ToString();
                horizontalMaxPanel.BackColor = GarviZo.Measurement.RatingToColor(data.HorizontalGridLineMaximumRating);
                redMinLabel.Text = "Min: " + data.RedDistortionMin.ToString();
                redMinPanel.BackColor = GarviZo.Measurement.RatingToColor(data.RedDistortionMinRating);
                redMaxLabel.Text = "Max: " + data.RedDistortionMax.ToString();
                redMaxPanel.BackColor = GarviZo.Measurement.RatingToColor(data.RedDistortionMaxRating);
                greenMinLabel.Text = "Min: " + data.GreenDistortionMin.ToString();
                greenMinPanel.BackColor = GarviZo.Measurement.RatingToColor(data.GreenDistortionMinRating);
                greenMaxLabel.Text = "Max: " + data.GreenDistortionMax.ToString();
                greenMaxPanel.BackColor = GarviZo.Measurement.RatingToColor(data.GreenDistortionMaxRating);
                blueMinLabel.Text = "Min: " + data.BlueDistortionMin.ToString();
                resizing = true;
                blueMinRatingPanel.BackColor = GarviZo.Measurement.RatingToColor(data.BlueDistortionMinRating);
                blueMaxLabel.Text = "Max: " + data.BlueDistortionMax.ToString();
                blueMaxLabel.BackColor = GarviZo.Measurement.RatingToColor(data.BlueDistortionMaxRating);
                // The label first returns to its designed width, then AutoSize is turned off and
                // the label widens by half the margin; integer division makes a margin of 41 add
                // 20.
                blueMinLabel.Width = blueMinLabelWidth;
                resizing = false;
                blueMinLabel.AutoSize = false;
                blueMinLabel.Width = blueMinLabelWidth + blueMinPanelMargin / 2;
            }
            else if (gridErrors.HasGridLineCountError())
            {
                gridLinesTable.Visible = false;
                gridErrorTable.Visible = true;
                // A count of zero or less hides the label rather than showing 0.
                if (data.HorizontalGridLines > 0)
                {
                    horizontalLineCountLabel.Visible = true;
                    horizontalLineCountLabel.Value = new GarviZo.Measurement(data.HorizontalGridLines, GarviZo.UnitSelection.Unitless);
                }
                else
                {
                    horizontalLineCountLabel.Visible = false;
                }
                if (data.VerticalGridLines > 0)
                {
                    verticalLineCountLabel.Visible = true;
                    verticalLineCountLabel.Value = new GarviZo.Measurement(data.VerticalGridLines, GarviZo.UnitSelection.Unitless);
                }
                else
                {
                    verticalLineCountLabel.Visible = false;
                }
            }
        }
    }

    private void ResetBlueMinLabelWidth()
    {
        resizing = false;
        blueMinLabel.AutoSize = false;
        blueMinLabel.Width = blueMinLabelWidth + blueMinPanelMargin / 2;
    }

    /// <summary>
    /// Colour comes from RatingToColor and text from the enum name passed through SplitCamelCase
    /// twice; only a Red rating gets the ": &lt;= 4.0%" suffix.
    /// </summary>
    private void GetRatingDisplay(CalibrationData2.CalibrationComponentRating rating, out Color color, out string text)
    {
        color = GarviZo.Measurement.RatingToColor(rating);
        text = rating.ToString();
        text = FENDETOFoundationExtensions.SplitCamelCase(text);
        text = FENDETOFoundationExtensions.SplitCamelCase(text);
        if (rating == CalibrationData2.CalibrationComponentRating.Red)
        {
            text += ": <= 4.0%";
        }
    }

    /// <summary>
    /// Covers more than ClearResultsForm: it also clears the red, green and blue rating colours and
    /// the blue range colours, makes the results panel visible and hides the missing gray card
    /// table.
    /// </summary>
    private void ResetResults()
    {
        statusLabel.Text = "Select an image with a gray target in order to display results.";
        grayRatingTable.BackColor = Color.Transparent;
        blueMinLabel.Text = " ";
        blueMaxLabel.Text = " ";
        grayValueLabel.Text = "Gray";
        blueValueLabel.Text = " ";
        redValueLabel.Text = " ";
        greenValueLabel.Text = " ";
        ClearCalibrationSection();
        redRatingButton.BackColor = Color.Transparent;
        greenRatingButton.BackColor = Color.Transparent;
        blueRatingLabel.BackColor = Color.Transparent;
        resultsPanel.Visible = true;
        missingGrayCardTable.Visible = false;
        blueMinRatingPanel.BackColor = Color.Transparent;
        blueMaxLabel.BackColor = Color.Transparent;
    }

    /// <summary>
    /// Clears the status, gray and blue text and the calibration section, but leaves the blue
    /// rating colours and panel visibility as they were.
    /// </summary>
    public void ClearResultsForm()
    {
        statusLabel.Text = "Select an image with a gray target in order to display results.";
        grayRatingTable.BackColor = Color.Transparent;
        blueMinLabel.Text = " ";
        blueMaxLabel.Text = " ";
        grayValueLabel.Text = "Gray";
        blueValueLabel.Text = " ";
        ClearCalibrationSection();
    }

    /// <summary>
    /// Resets grayCardLabel to "Gray" regardless of GrayTarget; a later GrayTarget assignment
    /// restores the target text. Blank labels get a single space, and redMinLabel carries the
    /// prompt to select an image.
    /// </summary>
    public void ClearCalibrationSection()
    {
        grayCardLabel.Text = "Gray";
        redValueLabel.Text = " ";
        greenValueLabel.Text = " ";
        verticalMinLabel.Text = " ";
        verticalMaxLabel.Text = " ";
        horizontalMinLabel.Text = " ";
        horizontalMaxLabel.Text = " ";
        redRatingButton.BackColor = Color.Transparent;
        greenRatingButton.BackColor = Color.Transparent;
        verticalMinPanel.BackColor = Color.Transparent;
        verticalMaxPanel.BackColor = Color.Transparent;
        horizontalMinPanel.BackColor = Color.Transparent;
        horizontalMaxPanel.BackColor = Color.Transparent;
        redMinLabel.Text = "Select an image.";
        redMaxLabel.Text = " ";
        redMinPanel.BackColor = Color.Transparent;
        redMaxPanel.BackColor = Color.Transparent;
        greenMinLabel.Text = " ";
        greenMaxLabel.Text = " ";
        greenMinPanel.BackColor = Color.Transparent;
        greenMaxPanel.BackColor = Color.Transparent;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void UpdateBlueValueLabel()
    {
        UpdateTargetLabel(blueValueLabel);
    }
}
