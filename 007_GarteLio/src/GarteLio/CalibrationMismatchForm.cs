/*
 * Dialog that reports how an image differs from the camera calibration it is checked against. The
 * constructor shows the image name and the calibration's reference spec, and adds an aspect ratio
 * line when the caller says the ratio changed. If width, height, bit depth or shutter mode differ,
 * it binds a four-row table comparing calibration and image values to the grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalviNia;
namespace GarteLio;

public partial class CalibrationMismatchForm : Form
{
    private IContainer components;

    private GroupBox detailsGroupBox;

    private Label imageLabel;

    private Label mismatchLabel;

    private Label aspectRatioLabel;

    private Label calibrationHeaderLabel;

    private Label imageHeaderLabel;

    private Button btnClose;

    private DataGridView mismatchGrid;

    private DataGridViewTextBoxColumn propertyColumn;

    private DataGridViewTextBoxColumn calibrationColumn;

    private DataGridViewTextBoxColumn imageColumn;

    /// <summary>
    /// The "0" format rounds to a whole number, so 3.7 becomes "4".
    /// </summary>
    private static string FormatWhole(double value)
    {
        return value.ToString("0");
    }

    public CalibrationMismatchForm(string photoName, CalibrationData2 calibration, SimpleEXIFData photo, bool aspectRatioChanged, double photoAspectRatio)
    {
        InitializeComponent();
        imageLabel.Text = "Image: " + photoName;
        mismatchLabel.Text = "Mismatch found between image and camera:\n(refspec: " + calibration.RefSpec.DisplayAs() + ")";
        // Shutter modes are compared as strings: the calibration's value converted with ToString
        // against the image's string.
        bool specMismatch = calibration.RefSpec.Width != photo.ImageWidth || calibration.RefSpec.Height != photo.ImageHeight || calibration.RefSpec.BitDepth != photo.BitsPerSample || calibration.RefSpec.ShutterMode.ToString() != photo.ShutterMode;
        if (aspectRatioChanged)
        {
            aspectRatioLabel.Text = $"Camera recalculated: aspect ratio changed from {calibration.RefSpec.AspectRatio} to {photoAspectRatio}.";
            aspectRatioLabel.Visible = true;
        }
        // When nothing differs, the grid gets no data source and only the labels show.
        if (specMismatch)
        {
            // The first column header is empty; each row starts with only its property name, and
            // the value cells are filled after the table is bound to the grid.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("", typeof(string));
            dataTable.Columns.Add("Cal", typeof(string));
            dataTable.Columns.Add("Img", typeof(string));
            dataTable.Rows.Add(new string[] { "Width" });
            dataTable.Rows.Add(new string[] { "Height" });
            dataTable.Rows.Add(new string[] { "Bit Depth" });
            dataTable.Rows.Add(new string[] { "Shutter Mode" });
            mismatchGrid.DataSource = dataTable;
            // Both branches write the same cells, so every row shows calibration and image values
            // even when only one property differs; with widths 4000 and 6000, row 0 shows both,
            // and matching heights still appear in row 1.
            if (calibration.RefSpec.Width != photo.ImageWidth)
            {
                dataTable.Rows[0][1] = calibration.RefSpec.Width;
                dataTable.Rows[0][2] = photo.ImageWidth;
            }
            else
            {
                dataTable.Rows[0][1] = calibration.RefSpec.Width;
                dataTable.Rows[0][2] = photo.ImageWidth;
            }
            if (calibration.RefSpec.Height != photo.ImageHeight)
            {
                dataTable.Rows[1][1] = calibration.RefSpec.Height;
                dataTable.Rows[1][2] = photo.ImageHeight;
            }
            else
            {
                dataTable.Rows[1][1] = calibration.RefSpec.Height;
                dataTable.Rows[1][2] = photo.ImageHeight;
            }
            if (calibration.RefSpec.BitDepth != photo.BitsPerSample)
            {
                dataTable.Rows[2][1] = calibration.RefSpec.BitDepth;
                dataTable.Rows[2][2] = photo.BitsPerSample;
            }
            else
            {
                dataTable.Rows[2][1] = calibration.RefSpec.BitDepth;
                dataTable.Rows[2][2] = photo.BitsPerSample;
            }
            if (calibration.RefSpec.ShutterMode.ToString() != photo.ShutterMode)
            {
                dataTable.Rows[3][1] = calibration.RefSpec.ShutterMode.ToString();
                dataTable.Rows[3][2] = photo.ShutterMode;
            }
            else
            {
                dataTable.Rows[3][1] = calibration.RefSpec.ShutterMode.ToString();
                dataTable.Rows[3][2] = photo.ShutterMode;
            }
        }
    }

    /// <summary>
    /// Closes with OK whatever was shown.
    /// </summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
