/*
 * Legend showing a dark-to-bright gradient with two end values supplied by the caller. Each setter
 * stores its string and then rewrites both labels from the stored fields, while the getters read
 * the label text back.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace GarteLio;

public partial class CalibrationLightingLegend : UserControl
{
    private string maxDarkValue;

    private string maxBrightValue;

    private IContainer components;

    private TableLayoutPanel layoutTable;

    private Label titleLabel;

    private Label darkCaptionLabel;

    private Label brightCaptionLabel;

    private PictureBox gradientPictureBox;

    private Label maxDarkLabel;

    private Label maxBrightLabel;

    private Label unitsLabel;

    public string MaxDarkValue
    {
        get
        {
            return maxDarkLabel.Text;
        }
        set
        {
            maxDarkValue = value;
            UpdateLabels();
        }
    }

    public string MaxBrightValue
    {
        get
        {
            return maxBrightLabel.Text;
        }
        set
        {
            maxBrightValue = value;
            UpdateLabels();
        }
    }

    /// <summary>
    /// Writes both stored values, so setting only one also empties the other label until that value
    /// is assigned.
    /// </summary>
    private void UpdateLabels()
    {
        maxDarkLabel.Text = maxDarkValue;
        maxBrightLabel.Text = maxBrightValue;
    }

    public CalibrationLightingLegend()
    {
        InitializeComponent();
        // Draws the gradient image at the top left at its own size rather than tiled or stretched.
        gradientPictureBox.BackgroundImageLayout = ImageLayout.None;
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
