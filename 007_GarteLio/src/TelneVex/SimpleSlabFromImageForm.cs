/*
 * A dialog that takes a photo from a camera service and turns it into a slab's picture and traced
 * outline. The picture button asks the camera for a photo. The photo arrives through
 * Camera_ImageReceived, is moved to the form's thread and stored, and Measure is enabled once a
 * target slab is also set. Measure hands the photo and calibration data to the slab and closes
 * with OK. A one-second timer refreshes the camera status until the camera is released on close or
 * dispose.
 */
using GalviNia;
using GarteLio;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelneVex;

public partial class SimpleSlabFromImageForm : Form
{
    private GarteLio.Slab targetSlab;
    private Imaging.EditableBitmap photoBitmap;
    private CalibrationData2 calibrationData;

    public Slab TargetSlab
    {
        get => targetSlab;
        set
        {
            targetSlab = value;
            // Setting the slab checks again whether Measure can be used.
            UpdateControls();
        }
    }
    
    private FENDETOCameraServiceController cameraController;
    private IContainer components;
    private ValtaVel.BitmapManipulatorControl bitmapManipulatorControl;
    private Label cameraStatusLabel;
    private Button measureButton;
    private Button picButton;
    private Timer timer;
    private TableLayoutPanel tableLayoutPanel;
    

    public SimpleSlabFromImageForm()
    {
        InitializeComponent();
        calibrationData = new CalibrationData2(null, CalibrationData2.Stages.Stage0);
        RefreshStatus();
    }

    /// <summary>
    /// The photo, calibrated and traced, becomes the target slab's picture and outline.
    /// </summary>
    private void MeasureButton_Click(object sender, EventArgs e)
    {
        // This is reachable only while Measure is enabled, that is with both a slab and a photo.
        // The calibrator it reports is not used.
        targetSlab.SetBitmapAndTrace(photoBitmap.Bitmap, calibrationData, null, false, false, out GarteLio.Calibration.Calibrator calibrator);
        DialogResult = DialogResult.OK;
    }

    private void RefreshStatus()
    {
        // Shows "not connected" until the first photo request creates the controller.
        cameraStatusLabel.Text = cameraController == null ? "Camera: not connected" : "Camera: " + cameraController.State;
        UpdateControls();
    }

    private void UpdateControls()
    {
        // Measure needs both a slab and a photo; the slab setter, RefreshStatus and the photo
        // handler all call this.
        measureButton.Enabled = targetSlab != null && photoBitmap != null;
    }

    /// <summary>
    /// The camera service's photo arrives on its own thread; it is taken on the form's.
    /// </summary>
    private void Camera_ImageReceived(object sender, EventArgs e)
    {
        PhotoAvailableEventArgs photo = (PhotoAvailableEventArgs)e;
        BeginInvoke((Action)(() =>
        {
            bool handled = false;
            // A photo given only by name is loaded from that file, and the extension comes from
            // the same name.
            HandleCapturedImage(photo.Photo ?? new System.Drawing.Bitmap(photo.Name), null, System.IO.Path.GetExtension(photo.Name), ref handled);
        }));
    }

    private void PicButton_Click(object sender, EventArgs e)
    {
        TakePhoto();
    }

    private void Form_Closed(object sender, EventArgs e)
    {
        ReleaseCamera();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseCamera();
            components?.Dispose();
            photoBitmap?.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        tableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
        bitmapManipulatorControl = new ValtaVel.BitmapManipulatorControl { Dock = DockStyle.Fill };
        cameraStatusLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        picButton = new Button { Text = "Take picture", AutoSize = true };
        measureButton = new Button { Text = "Measure", AutoSize = true };
        timer = new Timer(components) { Interval = 1000 };

        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        tableLayoutPanel.Controls.Add(bitmapManipulatorControl, 0, 0);
        tableLayoutPanel.SetColumnSpan(bitmapManipulatorControl, 3);
        tableLayoutPanel.Controls.Add(cameraStatusLabel, 0, 1);
        tableLayoutPanel.Controls.Add(picButton, 1, 1);
        tableLayoutPanel.Controls.Add(measureButton, 2, 1);

        picButton.Click += PicButton_Click;
        measureButton.Click += MeasureButton_Click;
        timer.Tick += (sender, e) => RefreshStatus();
        timer.Start();
        Closed += Form_Closed;

        Controls.Add(tableLayoutPanel);
        ClientSize = new System.Drawing.Size(640, 480);
        StartPosition = FormStartPosition.CenterParent;
        Text = "Slab from a picture";
    }

    private void ReleaseCamera()
    {
        // The timer stops first, so RefreshStatus no longer reads the controller. Setting the
        // controller to null makes the second call, from Closed or Dispose, do nothing, and lets
        // TakePhoto create a new one.
        timer.Stop();
        cameraController?.Dispose();
        cameraController = null;
    }
}
