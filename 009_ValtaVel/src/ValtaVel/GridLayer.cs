using System.Drawing;
using System.Windows.Forms;
using GarviZo;
using GarviZo.Unit;

namespace ValtaVel;

/// <summary>
/// Canvas layer for a measuring grid with a movable origin: lines every Grid pixels (GridInterval
/// on the ground) from the zero origin, which a left drag moves when origin change is enabled.
/// </summary>
public class GridLayer : DrawnLayer
{
    public delegate void ZeroChangedHandler();

    private ZeroChangedHandler mOnZeroChanged;

    private PointF[,] mGrid;

    private float grid;

    private Millimeter mGridInterval;

    private PointF mGridDrawingOrigin;

    private PointF mGridZeroOrigin;

    private bool moveZero;

    private float originX;

    private float originY;

    private float layerWidth;

    private float layerHeight;

    private Font font;
    private Font smallFont;

    private bool disableGridDrawing;

    private PointF manualGridOrigin;

    private bool disableShift;

    public event ZeroChangedHandler OnZeroChanged
    {
        add
        {
            mOnZeroChanged += value;
        }
        remove
        {
            mOnZeroChanged -= value;
        }
    }

    public bool EnableOriginChange
    {
        get { return !disableShift; }
        set { disableShift = !value; }
    }

    /// <summary>
    /// Grid points placed by hand, drawn instead of the regular grid when set.
    /// </summary>
    public PointF[,] ManualGrid
    {
        get
        {
            return mGrid;
        }
        set
        {
            mGrid = value;
            MakeDirty();
        }
    }

    public float Grid
    {
        get { return grid; }
        set { grid = value; MakeDirty(); }
    }

    /// <summary>
    /// The grid's spacing on the ground.
    /// </summary>
    public Millimeter GridInterval
    {
        get { return mGridInterval; }
        set { mGridInterval = value; }
    }

    public PointF GridDrawingOrigin
    {
        get { return mGridDrawingOrigin; }
        set { mGridDrawingOrigin = value; MakeDirty(); }
    }

    /// <summary>
    /// The zero of the grid, in bitmap pixels; a change is reported through OnZeroChanged.
    /// </summary>
    public PointF Origin
    {
        get { return mGridZeroOrigin; }
        set
        {
            mGridZeroOrigin = value;
            originX = value.X;
            originY = value.Y;
            MakeDirty();
            mOnZeroChanged?.Invoke();
        }
    }

    public void SetGridBoldArea(float xmin, float ymin, float xmax, float ymax)
    {
        // The bold area is where the manual grid is drawn from: its lower corner.
        manualGridOrigin = new PointF(xmin, ymin);
        MakeDirty();
    }

    public int FontSize
    {
        set
        {
            font?.Dispose();
            smallFont?.Dispose();
            font = new Font(FontFamily.GenericSansSerif, value);
            smallFont = new Font(FontFamily.GenericSansSerif, System.Math.Max(1, value * 0.75f));
        }
    }

    public bool DisableGridDrawing
    {
        get { return disableGridDrawing; }
        set
        {
            disableGridDrawing = value;
            MakeDirty();
        }
    }

    public void SetDimensions(int width, int height)
    {
        layerWidth = width;
        layerHeight = height;
        originalRect = new Rectangle(0, 0, width, height);
        trimRect = originalRect;
        MakeDirty();
    }

    /// <summary>
    /// Draws the manual grid when there is one, else the regular grid, unless grid drawing is off.
    /// </summary>
    public override void Composite(RenderLayerTarget target, bool allowImmediate)
    {
        if (!Visible || disableGridDrawing || target.immediateTarget == null)
            return;
        if (mGrid != null)
            DrawManualGrid(target);
        else
            DrawAutomaticGrid(target);
    }

    public void DrawManualGrid(RenderLayerTarget target)
    {
        using (Pen current = new Pen(Color.Yellow, 1))
        using (Pen background = new Pen(Color.FromArgb(128, Color.Black), 3))
        using (Pen manual = new Pen(Color.Orange, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
        {
            DrawDottedLine(target, current, background, manual);
            DrawRightAngleCorner(target, current, background, manual);
        }
    }

    private static void DrawBoldRect(RenderLayerTarget target, RectangleF boldZone, Color boldColor, float penFactor = 1.0f)
    {
    using (Pen pen = new Pen(boldColor, 2 * penFactor))
        target.immediateTarget.DrawRectangle(pen, boldZone.X, boldZone.Y, boldZone.Width, boldZone.Height);
    }

    public PointF NativeOrigin
    {
        get
        {
            return new PointF(originX, originY);
        }
        set
        {
            originX = value.X;
            originY = value.Y;
        }
    }

    private void DrawAutomaticGrid(RenderLayerTarget target)
    {
        // Lines every Grid pixels both ways from the zero origin, and the origin's own lines bold.
        if (grid <= 0)
            return;
        Graphics g = target.immediateTarget;
        using (Pen pen = new Pen(Color.FromArgb(96, Color.White), 1))
        {
            float startX = mGridZeroOrigin.X % grid, startY = mGridZeroOrigin.Y % grid;
            for (float x = startX; x <= layerWidth; x += grid)
                g.DrawLine(pen, x, 0, x, layerHeight);
            for (float y = startY; y <= layerHeight; y += grid)
                g.DrawLine(pen, 0, y, layerWidth, y);
        }
        DrawBoldRect(target, new RectangleF(mGridZeroOrigin.X - 2, mGridZeroOrigin.Y - 2, 4, 4), Color.Red);
        if (font != null && mGridInterval != null)
        {
            using (Brush brush = new SolidBrush(Color.White))
                g.DrawString(mGridInterval.ToString(), smallFont ?? font, brush, mGridZeroOrigin.X + 4, mGridZeroOrigin.Y + 4);
        }
    }
    private void DrawDottedLine(RenderLayerTarget pt, Pen currentPen, Pen backgroundPen, Pen manualGridPen)
    {
        // The manual grid's rows, each point joined to the next, over a wider background line.
        for (int row = 0; row < mGrid.GetLength(0); row++)
        {
            for (int col = 1; col < mGrid.GetLength(1); col++)
            {
                pt.immediateTarget.DrawLine(backgroundPen, mGrid[row, col - 1], mGrid[row, col]);
                pt.immediateTarget.DrawLine(manualGridPen, mGrid[row, col - 1], mGrid[row, col]);
            }
        }
    }
    private void DrawRightAngleCorner(RenderLayerTarget pt, Pen currentPen, Pen backgroundPen, Pen manualGridPen)
    {
        // The corner the manual grid starts from: two short legs at a right angle.
        float leg = grid > 0 ? grid : 20;
        PointF c = manualGridOrigin;
        pt.immediateTarget.DrawLines(backgroundPen, new[] { new PointF(c.X + leg, c.Y), c, new PointF(c.X, c.Y + leg) });
        pt.immediateTarget.DrawLines(currentPen, new[] { new PointF(c.X + leg, c.Y), c, new PointF(c.X, c.Y + leg) });
    }

    private void RemoveCursorFromManualGridPreview(RenderLayerTarget target)
    {
        // The preview is drawn afresh on the next composite.
        MakeDirty();
    }
    /// <summary>
    /// A left press within the pick tolerance of the zero origin takes hold of it, when origin
    /// change is enabled.
    /// </summary>
    public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        if (!base.MouseButtonDown(buttons, cursorBitmapLocation))
            return false;
        double dx = cursorBitmapLocation.X - mGridZeroOrigin.X, dy = cursorBitmapLocation.Y - mGridZeroOrigin.Y;
        moveZero = buttons == MouseButtons.Left && EnableOriginChange && System.Math.Sqrt(dx * dx + dy * dy) <= pickTolerance;
        capturedInput = moveZero;
        return moveZero;
    }

    public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        bool wasMoving = moveZero;
        moveZero = false;
        base.MouseButtonUp(buttons, cursorBitmapLocation);
        RemoveCursorFromManualGridPreview(null);
        return wasMoving;
    }

    /// <summary>
    /// While the zero origin is held it follows the mouse, and the cursor shows the move.
    /// </summary>
    public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
    {
        cursorChanged = false;
        if (!moveZero || disabled)
            return false;
        Origin = newBitmapLocation;
        cursorChanged = currentCursor != Cursors.SizeAll;
        currentCursor = Cursors.SizeAll;
        return true;
    }
}
