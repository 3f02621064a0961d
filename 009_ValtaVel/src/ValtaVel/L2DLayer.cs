using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using CalvoTia;

namespace ValtaVel;

/// <summary>
/// Canvas layer for editing 2D zones with handles, labels, exclusion areas and undo history. Most
/// members return fixed defaults.
/// </summary>
public class L2DLayer : DrawnLayer
{
    public delegate void OnL2DChanged();

    public delegate void OnL2DSelected();

    private History history;
    private StateTrackingList<SimpleStateChangeOriginator<BasicL2D>> L2DList;

    private int lastL2DCount;

    public BasicL2D.L2DHit currentHandle;

    private BasicL2D.L2DHit lastHandle;

    private static Cursor CrossCursor;
    private static Cursor AimCursor;

    private bool changed;

    private float handleSize;

    private bool disableRotation;

    private bool rasterCrop;

    private OnL2DChanged mOnL2DChanged;
    private OnL2DSelected mOnL2DSelected;

    private List<List<BasicPoint>> exclusionArea;

    private List<List<BasicPoint>> exclusionContour;

    private bool dragNewRect;
    private bool dragFreestyle;

    /// <summary>
    /// History and the list are created here, so both are non-null from construction on.
    /// </summary>
    public L2DLayer()
    {
        history = new History();
        L2DList = new StateTrackingList<SimpleStateChangeOriginator<BasicL2D>>();

        // The cursor fields are static but are loaded again in every constructor, so the last
        // layer built replaces the shared cursors.
        CrossCursor = CursorLoader.LoadCursor(Properties.Resources.Cross_Cursor);
        AimCursor = CursorLoader.LoadCursor(Properties.Resources.aim);
        // Handles start at 10 units. The HandleSize setter ignores its value, so this default
        // stays in place.
        handleSize = 10F;
    }

    public bool DisableRotation
    {
        // Always true, so rotation is reported as disabled whatever value was set.
        get { return true; }
        set { }
    }

    public float HandleSize
    {
        set { }
    }


    public bool RenderAsCrop
    {
        get { return true; }
        set
        {
        }
    }

    /// <summary>
    /// Handler add and remove do nothing, so change and selection events never reach subscribers.
    /// </summary>
    public event OnL2DChanged L2DChanged
    {
        add
        {
        }
        remove
        {
        }
    }

    public event OnL2DSelected L2DSelected
    {
        add
        {
        }
        remove
        {
        }
    }

    /// <summary>
    /// The exclusion setters discard their input. The private exclusion fields are not filled from
    /// them.
    /// </summary>
    public List<List<Point>> ExclusionAreas
    {
        set
        {
        }
    }

    public List<List<Point>> ExclusionContour
    {
        set
        {
        }
    }

    public bool DragNewRect
    {
        get { return true; }
        set { }
    }

    /// <summary>
    /// Returns null rather than an empty list, so callers must check for null before iterating.
    /// </summary>
    public List<BasicL2D> GetL2DList()
    {
        return null;
    }

    public void AddL2D(BasicL2D l2d)
    {
    }

    public void RemoveL2D(int index)
    {
    }

    /// <summary>
    /// Returns null for every index. No range check is made.
    /// </summary>
    public BasicL2D GetL2DAtIndex(int index)
    {
        return null;
    }

    /// <summary>
    /// Always 0, even after AddL2D, because AddL2D does not store anything.
    /// </summary>
    public int L2DCount => 0;

    public void ClearL2Ds(bool clearHistory)
    {
    }

    /// <summary>
    /// Reports success for every index and collision setting.
    /// </summary>
    public bool SetCurrentL2D(int currentL2D, bool checkCollision)
    {
        return true;
    }

    private void UpdateHistory()
    { }

    private void DrawHandle(Graphics g, Pen p, Brush b, BasicPoint handlePosition, bool rotation, bool isNew)
    {
    }

    private PointF BasicPointToPointF(BasicPoint point)
    {
        return PointF.Empty;
    }

    private void DrawL2D(Graphics g, Pen p, Brush b, Brush mainHandles, BasicL2D l2d)
    { }

    private void DrawLabel(Graphics g, Font f, string label, BasicPoint location)
    {
    }

    private BasicVector CalcLabelDelta(SizeF labelMeasures)
    {
        return null;
    }

    private void DrawLineLabel(Graphics g, Font f, string label, BasicLine line)
    {
    }

    private void DrawZoneLabel(Graphics g, BasicL2D l2d)
    {
    }

    private void DrawL2DAndExclusions(Graphics g, Color fill, Color exclusionArea, Color exclusionContour,
                                      Pen p, Brush b, Brush h, BasicL2D curL2D, bool firstL2D)
    {
    }

    private void DrawExternalElements(Graphics g)
    {
    }

    public override void Composite(RenderLayerTarget target, bool allowImmediate)
    {
    }

    /// <summary>
    /// Returns null, which callers must treat as no hit.
    /// </summary>
    private BasicL2D.L2DHit HitTest(int index, BasicPoint location, double tolerance)
    {
        return null;
    }

    /// <summary>
    /// The mouse handlers always report the event as handled, so layers beneath receive nothing.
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
    /// cursorChanged is always false, so the caller never updates the cursor from this layer.
    /// </summary>
    public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
    {
        cursorChanged = false;
        return true;
    }

    private BasicL2D.L2DHit UpdateCursor(PointF cursorBitmapLocation, PointF newBitmapLocation, ref bool cursorChanged)
    {
        return null;
    }


    private void Drag(PointF cursorBitmapLocation, PointF newBitmapLocation, ref bool cursorChanged)
    { }

    /// <summary>
    /// Always returns index 0 for any point.
    /// </summary>
    private int mouseDownPoint(PointF a)
    {
        return 0;
    }

    private void UpdateL2DPoint()
    { }

    private void PostEvent()
    { }

    public void SetL2D(int l2dIndex, BasicL2D curL2d)
    { }

    private void RotateL2D(ref BasicPoint point, Degree degree)
    {
    }

    private void NotifyLocation(BasicPoint location)
    {
    }

    private void NotifyLocationChange(BasicPoint a, BasicPoint b)
    {
    }

    private static void ChangeCursor(BasicL2D.L2DHit curHi)
    {
    }

    private static void MustReplaceArrow(BasicL2D.L2DHit cr)
    {
    }

    private void UpdateMouseCursor(BasicL2D.L2DHit curHi)
    { }

    private BasicL2D.L2DHit Hit(BasicPoint pCur)
    {
        return null;
    }

}
