/*
 * Dialog that either saves a simple calibration or adds a depth to an existing one, chosen by the
 * constructor flag. LoadCalibration builds a fresh CalibrationData2 and copies its name, date,
 * gray target, grid size and stage into the shared calibrationSet, then records that set's camera
 * type; setting CalibrationName afterwards fills the depth list from the calibration manager.
 * okButton_Click closes the dialog only when ValidateInput passes. The caller then reads
 * GetCalibrationData, which writes depth, and in save mode camera and name, onto that same
 * calibrationSet and returns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace GarteLio;

public partial class CalibrationDepthForm : Form
{
    /// <summary>
    /// Object handed in by the caller; every load and every GetCalibrationData call writes into it,
    /// and it is the object returned.
    /// </summary>
    private CalibrationSetOld calibrationSet;

    private string calibrationName;

    private string cameraType;

    /// <summary>
    /// True for saving a simple calibration, false for adding a depth; it picks the title, skips
    /// validation and decides how GetCalibrationData sets the depth.
    /// </summary>
    private bool saveCalibration;

    private IContainer components;

    private Label instructionsLabel;

    private Button okButton;

    private RichTextBox thresholdsTextBox;

    private ComboBox depthComboBox;

    private Button removeButton;

    private ToolTip toolTip;

    private TableLayoutPanel mainTable;

    private TableLayoutPanel buttonTable;

    private Panel contentPanel;

    public string CalibrationName
    {
        get => calibrationName;
        set
        {
            calibrationName = value;
            instructionsLabel.Text = "Enter the calibration name and depth in inches. If a calibration with the same name already exists, it will be overwritten.";
            removeButton.Enabled = false;
            depthComboBox.Items.Clear();
            // cameraType is assigned only in LoadCalibration, so until that has run no entry can
            // match and the depth list stays empty.
            List<string> calibrationsForCameraType = Singleton<CalibrationManager>.GetInstance().GetCalibrationsForCameraType(value);
            for (int i = 0; i < calibrationsForCameraType.Count; i++)
            {
                // Entries are split on underscores and need at least seven parts; the fourth must
                // equal the camera type and the seventh becomes a depth choice, so
                // "a_b_c_X_d_e_12" with camera type X adds "12".
                string[] nameParts = calibrationsForCameraType[i].Split('_');
                if (nameParts.Length > 6 && nameParts[3] == cameraType)
                {
                    depthComboBox.Items.Add(nameParts[6]);
                }
            }
        }
    }

    public CalibrationDepthForm(bool inSaveCalibration, CalibrationSetOld choices)
    {
        saveCalibration = inSaveCalibration;
        calibrationSet = choices;
        InitializeComponent();
        if (saveCalibration)
        {
            Text = "Save Simple Calibration";
        }
        else
        {
            Text = "Add New Depth";
        }
    }

    public CalibrationData2 GetCalibrationData()
    {
        // Save mode always yields depth 0 and takes the camera type and name kept by the form,
        // replacing the Name that LoadCalibration copied in.
        if (saveCalibration)
        {
            calibrationSet.DepthInches = 0.0;
            calibrationSet.CameraType = cameraType;
            calibrationSet.Name = calibrationName;
        }
        else
        {
            // Reads the selected list item, which ValidateInput has already required to be
            // non-null and to parse as a non-negative number.
            calibrationSet.DepthInches = Convert.ToDouble(depthComboBox.SelectedItem.ToString());
        }
        return calibrationSet;
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        if (ValidateInput())
        {
            DialogResult = DialogResult.OK;
        }
    }

    private void CalibrationDepthForm_Load(object sender, EventArgs e)
    {
        LoadCalibration();
    }

    private void ReloadCalibration()
    {
        LoadCalibration();
    }

    /// <summary>
    /// Save mode accepts without checks; otherwise a depth must be selected, the text must parse as
    /// a double, and it must not be negative, so 0 passes while -1 shows a message and keeps the
    /// dialog open. Each message box uses the text "Cancel" as its caption.
    /// </summary>
    private bool ValidateInput()
    {
        if (saveCalibration)
        {
            return true;
        }
        double result;
        if (depthComboBox.SelectedItem == null)
        {
            MessageBox.Show("Please enter a depth in inches.", DialogResult.Cancel.ToString());
            return false;
        }
        if (!double.TryParse(depthComboBox.Text, out result))
        {
            MessageBox.Show("Please enter a valid depth in inches (numbers only).", DialogResult.Cancel.ToString());
            return false;
        }
        if (result < 0.0)
        {
            MessageBox.Show("Depth must be positive.", DialogResult.Cancel.ToString());
            return false;
        }
        if (depthComboBox.SelectedIndex == -1 && depthComboBox.Items.Contains(depthComboBox.Text))
        {
            depthComboBox.SelectedIndex = depthComboBox.Items.IndexOf(depthComboBox.Text);
        }
        return true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void LoadCalibration()
    {
        string containingFolder;
        // Resolves the calibration file in the connection's calibration directory; only the
        // add-depth branch uses the returned value, and the save branch ignores it.
        string value = calibrationSet.GetCalibrationFile(PublicSettings.CurrentConnection.CreateFileHelper().GetCalibrationDir(), out containingFolder);
        if (saveCalibration)
        {
            CalibrationDepthForm calibrationDepthForm = this;
            ApplySimpleCalibration(new CalibrationData2(null, CalibrationData2.Stages.Stage0));
            calibrationDepthForm.thresholdsTextBox.Visible = false;
        }
        else
        {
            ApplyCalibration(new CalibrationData2(value, CalibrationData2.Stages.Stage0));
            // Thresholds are shown only when both are positive, so a noise of 3 with a pixel area
            // of 0 hides the box.
            if (calibrationSet.NoiseThresholdValue > 0 && calibrationSet.PixelAreaThresholdValue > 0)
            {
                thresholdsTextBox.Visible = true;
                string text = "Loaded Noise and Pixel Area thresholds from image: \n";
                text = text + "Noise = " + calibrationSet.NoiseThresholdValue + "\n";
                text = text + "Pixel Area = " + calibrationSet.PixelAreaThresholdValue;
                thresholdsTextBox.Text = text;
            }
            else
            {
                thresholdsTextBox.Visible = false;
            }
        }
        cameraType = calibrationSet.CameraType;
        toolTip.SetToolTip(thresholdsTextBox, "These values are calculated based on that pictures uncompensated pixel shifting. They should be close to the ones in the calibration image filename but may be different because they are updated when the simple calibration is compensating.");
    }

    /// <summary>
    /// Same copy as ApplyCalibration, plus a reset of DepthInches to 0.
    /// </summary>
    private void ApplySimpleCalibration(CalibrationData2 data)
    {
        calibrationSet.Name = data.Name;
        calibrationSet.DateTimeString = data.DateTimeString;
        calibrationSet.ValueAtGrayTarget = data.ValueAtGrayTarget;
        calibrationSet.GridSize = data.GridSize;
        calibrationSet.Stage = data.Stage;
        calibrationSet.DepthInches = 0.0;
    }

    private void ApplyCalibration(CalibrationData2 data)
    {
        calibrationSet.Name = data.Name;
        calibrationSet.DateTimeString = data.DateTimeString;
        calibrationSet.ValueAtGrayTarget = data.ValueAtGrayTarget;
        calibrationSet.GridSize = data.GridSize;
        calibrationSet.Stage = data.Stage;
    }
}
