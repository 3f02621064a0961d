using System.Drawing;
using System.Windows.Forms;
using GarviZo;
using GarviZo.Unit;

namespace ValtaVel;

/// <summary>
/// Canvas layer for a measuring grid with a movable origin. In its present form every member
/// returns a fixed default and stores nothing.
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
    private Font smallFons;

    private bool disableGridDrawing;

    private PointF manualGridOrigin;

    private bool disableShift;

    /// <summary>
    /// Adding or removing handlers has no effect, so subscribers are never called.
    /// </summary>
    public event ZeroChangedHandler OnZeroChanged
    {
        add
        {
        }
        remove
        {
        }
    }

    /// <summary>
    /// The getter always returns true, whatever value was last set.
    /// </summary>
    public bool EnableOriginChange
    {
        get { return true; }
        set { }
    }

    /// <summary>
    /// The getter always returns null, so callers must handle a missing manual grid.
    /// </summary>
    public PointF[,] ManualGrid
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public float Grid
    {
        get { return 0f; }
        set { }
    }

    /// <summary>
    /// The getter always returns null rather than a Millimeter value, so callers must check it
    /// before using it.
    /// </summary>
    public Millimeter GridInterval
    {
        get { return null; }
        set { }
    }

    public PointF GridDrawingOrigin
    {
        get { return PointF.Empty; }
        set { }
    }

    public PointF Origin
    {
        get { return PointF.Empty; }
        set { }
    }

    public void SetGridBoldArea(float xmin, float ymin, float xmax, float ymax)
    { }

    public int FontSize
    {
        set
        {
        }
    }

    public bool DisableGridDrawing
    {
        // The getter always reports grid drawing as disabled.
        get { return true; }
        set
        {
        }
    }

    public void SetDimensions(int width, int height)
    {
    }

    /// <summary>
    /// Composite draws nothing, so the grid does not appear on the target.
    /// </summary>
    public override void Composite(RenderLayerTarget target, bool allowImmediate)
    { }

    public void DrawManualGrid(RenderLayerTarget target)
    {
    }

    private static void DrawBoldRect(RenderLayerTarget target, RectangleF boldZone, Color boldColor, float penFactor = 1.0f)
    {
    }

    public PointF NativeOrigin
    {
        get
        {
            return PointF.Empty;
        }
        set
        {
        }
    }

    private void DrawAutomaticGrid(RenderLayerTarget target)
    {
    }
    private void DrawDottedLine(RenderLayerTarget pt, Pen currentPen, Pen backgroundPen, Pen manualGridPen)
    { }
    private void DrawRightAngleCorner(RenderLayerTarget pt, Pen currentPen, Pen backgroundPen, Pen manualGridPen)
    { }

    private void RemoveCursorFromManualGridPreview(RenderLayerTarget target)
    { }
    /// <summary>
    /// Always returns true for any button or location, which reports the mouse event as handled.
    /// </summary>
    public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        return true;
    }

    public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        return true;
    }

    /// <summary>
    /// cursorChanged is always false, so the caller never swaps the cursor because of this layer.
    /// </summary>
    public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
    {
        cursorChanged = false;
        return true;
    }
}
