/*
 * Legend control for a distortion display that shows minimum and maximum grid line values and a
 * direction arrow, and rearranges itself as a horizontal or vertical strip. Setting Orientation
 * moves the values and direction tables between cells of the outer layout table and changes row
 * spans, column widths and row heights. It also places the direction label, arrow and caption by
 * hand relative to one another. MinimumDistortion and MaximumDistortion pass straight through to
 * the two unit labels.
 */
using GarviZo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GarteLio;

public partial class CalibrationDistortionLegend : UserControl
{
    public enum Orientations
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Last value given to Orientation; the getter returns it without reapplying the layout.
    /// </summary>
    private Orientations orientation;

    private IContainer components;

    private TableLayoutPanel valuesTable;

    private RenveNex.LabelUnits minimumLabel;

    private RenveNex.LabelUnits maximumLabel;

    private Label gradientCaptionLabel;

    private Label maximumCaptionLabel;

    private Label minimumCaptionLabel;

    private PictureBox gradientPictureBox;

    private TableLayoutPanel layoutTable;

    private RenveNex.LabelUnits directionValueLabel;

    private PictureBox arrowPictureBox;

    private Label arrowCaptionLabel;

    private Label directionLabel;

    private RenveNex.LabelUnits directionUnitsLabel;

    private Label titleLabel;

    private TableLayoutPanel directionTable;

    public Orientations Orientation
    {
        set
        {
            orientation = value;
            // Width and height pairs for the direction label, arrow and caption in horizontal
            // layout; verticalSizes holds the vertical ones in the same order.
            List<Point> horizontalSizes = new List<Point>();
            horizontalSizes.Add(new Point(4, 6));
            horizontalSizes.Add(new Point(1, 36));
            horizontalSizes.Add(new Point(121, 29));
            List<Point> verticalSizes = new List<Point>();
            verticalSizes.Add(new Point(386, 7));
            verticalSizes.Add(new Point(36, 38));
            verticalSizes.Add(new Point(6, 2));
            // Horizontal lays out and returns early; every other value falls through to the
            // vertical layout below.
            if (value == Orientations.Horizontal)
            {
                base.Width = 694;
                base.Height = 90;
                // Values go left and the direction table right, in one row.
                layoutTable.SetCellPosition(valuesTable, new TableLayoutPanelCellPosition(0, 0));
                layoutTable.SetCellPosition(directionTable, new TableLayoutPanelCellPosition(1, 0));
                // Min and max values span two rows of the values table here and one row in the
                // vertical layout.
                valuesTable.SetRowSpan(minimumLabel, 2);
                valuesTable.SetRowSpan(maximumLabel, 2);
                minimumCaptionLabel.Text = "Grid\r\nLine\r\nMin";
                maximumCaptionLabel.Text = "Grid\r\nLine\r\nMax";
                TableLayoutColumnStyleCollection columnStyles = directionTable.ColumnStyles;
                columnStyles.Clear();
                columnStyles.Add(new ColumnStyle(SizeType.Absolute, 683f));
                directionTable.RowStyles[0].Height = 46f;
                directionTable.RowStyles[1].Height = 39f;
                valuesTable.ColumnStyles[0].Width = 150f;
                valuesTable.ColumnStyles[1].Width = 150f;
                valuesTable.ColumnStyles[2].Width = 384f;
                layoutTable.RowStyles[0].Height = 15f;
                layoutTable.RowStyles[1].Height = 85f;
                directionValueLabel.Width = horizontalSizes[0].X;
                directionValueLabel.Height = horizontalSizes[0].Y;
                directionValueLabel.Location = new Point(529, 0);
                arrowPictureBox.Width = horizontalSizes[1].X;
                arrowPictureBox.Height = horizontalSizes[1].Y;
                // The arrow sits just under the direction value label, offset 2 to the right: with
                // the label at (529, 0) and 6 high, the arrow lands at (531, 6) and the caption
                // under it at (531, 42).
                arrowPictureBox.Location = new Point(directionValueLabel.Location.X + 0 + 2, directionValueLabel.Location.Y + directionValueLabel.Height);
                arrowCaptionLabel.Width = horizontalSizes[2].X;
                arrowCaptionLabel.Height = horizontalSizes[2].Y;
                arrowCaptionLabel.Location = new Point(directionValueLabel.Location.X + 0 + 2, arrowPictureBox.Location.Y + arrowPictureBox.Height);
                directionLabel.Text = "Calibration\r\nIndicates\r\nDistortion\r\nIn This\r\nDirection";
                directionLabel.Size = new Size(121, 60);
                directionUnitsLabel.Size = new Size(121, 29);
                directionUnitsLabel.Location = new Point(583, 61);
                return;
            }
            base.Width = 120;
            base.Height = 420;
            // Vertical stacks the direction table on top and the values below, in one column.
            layoutTable.SetCellPosition(valuesTable, new TableLayoutPanelCellPosition(0, 1));
            layoutTable.SetCellPosition(directionTable, new TableLayoutPanelCellPosition(0, 0));
            valuesTable.SetRowSpan(minimumLabel, 1);
            valuesTable.SetRowSpan(maximumLabel, 1);
            minimumCaptionLabel.Text = "Grid\r\nLine\r\nMin";
            maximumCaptionLabel.Text = "Grid\r\nLine\r\nMax";
            TableLayoutColumnStyleCollection verticalColumnStyles = directionTable.ColumnStyles;
            verticalColumnStyles.Clear();
            verticalColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110f));
            directionTable.RowStyles[0].Height = 371f;
            directionTable.RowStyles[1].Height = 49f;
            valuesTable.ColumnStyles[0].Width = 60f;
            valuesTable.ColumnStyles[1].Width = 60f;
            // A zero width collapses the third values column, which is 384 wide in the horizontal
            // layout.
            valuesTable.ColumnStyles[2].Width = 0f;
            layoutTable.RowStyles[0].Height = 83f;
            layoutTable.RowStyles[1].Height = 17f;
            directionValueLabel.Width = verticalSizes[0].X;
            directionValueLabel.Height = verticalSizes[0].Y;
            directionValueLabel.Location = new Point(2, 340);
            arrowPictureBox.Width = verticalSizes[1].X;
            arrowPictureBox.Height = verticalSizes[1].Y;
            // The arrow is bottom-aligned with the direction value label: X = 2 + 60 + 2 = 64 and
            // Y = 340 + (7 - 38) = 309, so it extends above the label.
            arrowPictureBox.Location = new Point(directionValueLabel.Location.X + 60 + 2, directionValueLabel.Location.Y + (directionValueLabel.Height - arrowPictureBox.Height));
            arrowCaptionLabel.Width = verticalSizes[2].X;
            arrowCaptionLabel.Height = verticalSizes[2].Y;
            // The caption shares the arrow's top edge, at X = 2 + 33 + 2 = 37 and Y = 309.
            arrowCaptionLabel.Location = new Point(directionValueLabel.Location.X + 33 + 2, arrowPictureBox.Location.Y);
            directionLabel.Text = "Calibration\r\nIndicates\r\nDistortion\r\nIn This\r\nDirection";
            directionLabel.Size = new Size(121, 60);
            directionUnitsLabel.Size = new Size(61, 38);
            // Placed 9 to the right of the gradient caption, with its bottom level with the arrow
            // caption's bottom: Y = 309 + 2 - 38 = 273.
            directionUnitsLabel.Location = new Point(gradientCaptionLabel.Location.X + gradientCaptionLabel.Width + 9, arrowCaptionLabel.Location.Y + arrowCaptionLabel.Height - directionUnitsLabel.Height);
        }
        get => orientation;
    }

    /// <summary>
    /// Hidden keeps the designer from writing this value into generated code; the value is stored
    /// only by minimumLabel.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Measurement MinimumDistortion
    {
        get
        {
            return minimumLabel.Value;
        }
        set
        {
            minimumLabel.Value = value;
        }
    }

    /// <summary>
    /// Not serialized by the designer; the value is stored only by maximumLabel.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Measurement MaximumDistortion
    {
        get
        {
            return maximumLabel.Value;
        }
        set
        {
            maximumLabel.Value = value;
        }
    }

    public CalibrationDistortionLegend()
    {
        InitializeComponent();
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
