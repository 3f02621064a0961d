using GalviNia;
using GarteLio;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelneVex;

public partial class SimpleSlabFromImageForm : Form
{
    /// <summary>
    /// The slab that a measurement from the photo is applied to.
    /// </summary>
    private GarteLio.Slab targetSlab;
    private Imaging.EditableBitmap photoBitmap;
    /// <summary>
    /// Calibration used to turn image measurements into slab dimensions.
    /// </summary>
    private CalibrationData2 calibrationData;

    public Slab TargetSlab
    {
        get => null;
        set { }
    }
    
    /// <summary>
    /// Controls the camera connection. ReleaseCamera lets it go when the form closes or is
    /// disposed.
    /// </summary>
    private FENDETOCameraServiceController cameraController;
    private IContainer components;
    private ValtaVel.BitmapManipulatorControl bitmapManipulatorControl;
    private Label cameraStatusLabel;
    private Button measureButton;
    private Button picButton;
    /// <summary>
    /// Timer that drives the periodic camera status refresh.
    /// </summary>
    private Timer timer;
    private TableLayoutPanel tableLayoutPanel;
    

    public SimpleSlabFromImageForm()
    {
    }

    private void MeasureButton_Click(object sender, EventArgs e)
    {
    }

    private void RefreshStatus()
    {
    }

    private void UpdateControls()
    {
    }

    private void Camera_ImageReceived(object sender, EventArgs e)
    {
    }

    private void PicButton_Click(object sender, EventArgs e)
    {
    }

    private void Form_Closed(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
    }

    private void InitializeComponent()
    {
    }

    private void ReleaseCamera()
    {
    }
}
