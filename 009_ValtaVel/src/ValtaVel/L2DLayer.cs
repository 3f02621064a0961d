/*
 * Keeps a list of 2D zones, each wrapped in a state-change originator whose changes go into a
 * History, and draws them on the canvas Graphics: shade outside the zones when rendering as a
 * crop, then for each zone its fill, then the exclusions (with the first zone only), outline and
 * handles, plus labels for the edited zone. A left press first picks the zone under the cursor
 * with mouseDownPoint, then hit-tests a corner or the inside of that zone, or adds a 1x1 rectangle
 * and takes its vertex 2. While input is captured, MouseMove passes to Drag, which edits a copy of
 * the zone and writes it back through SetL2D. Press and release bracket the drag between
 * StartTransaction and EndTransaction on the list, after which UpdateHistory and PostEvent raise
 * L2DChanged. currentL2D indexes the list and is kept within range when zones are removed or
 * cleared.
 */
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
/// Canvas layer for editing 2D zones with handles, labels, exclusion areas and undo history: the
/// current zone's corners are dragged, a drag from empty ground makes a new rectangular zone when
/// DragNewRect is set, and each change is kept in the history.
/// </summary>
public class L2DLayer : DrawnLayer
{
    public delegate void OnL2DChanged();

    public delegate void OnL2DSelected();

    /// <summary>
    /// Handed to L2DList through SetCommandTracker in UpdateHistory; ClearL2Ds(true) empties it.
    /// </summary>
    private History history;
    /// <summary>
    /// Each zone is held in a SimpleStateChangeOriginator; GetL2DList and GetL2DAtIndex cast the
    /// items back to BasicL2D.
    /// </summary>
    private StateTrackingList<SimpleStateChangeOriginator<BasicL2D>> L2DList;

    private int lastL2DCount;

    /// <summary>
    /// The part of the edited zone held between press and release: area index and vertex, vertex -1
    /// meaning the whole area; null when nothing is held.
    /// </summary>
    public BasicL2D.L2DHit currentHandle;

    /// <summary>
    /// What was under the cursor at the previous uncaptured move, compared in UpdateCursor to tell
    /// whether the cursor changed.
    /// </summary>
    private BasicL2D.L2DHit lastHandle;

    /// <summary>
    /// Static but loaded again by each constructor call, so the last layer built sets them for
    /// every instance; where they are used a stock cursor stands in when null.
    /// </summary>
    private static Cursor CrossCursor;
    private static Cursor AimCursor;

    /// <summary>
    /// Set when a zone is modified or the history updated, and cleared by PostEvent as listeners
    /// are told.
    /// </summary>
    private bool changed;

    /// <summary>
    /// Side of a square handle or diameter of a round one, in bitmap pixels; half of it also widens
    /// the pick tolerance in Hit and mouseDownPoint.
    /// </summary>
    private float handleSize;

    private bool disableRotation;

    /// <summary>
    /// When set, zone fills get alpha 0 and DrawExternalElements shades everything outside the
    /// zones.
    /// </summary>
    private bool rasterCrop;

    private OnL2DChanged mOnL2DChanged;
    private OnL2DSelected mOnL2DSelected;

    /// <summary>
    /// Held as BasicPoint lists converted from ExclusionAreas; null draws no exclusions.
    /// </summary>
    private List<List<BasicPoint>> exclusionArea;

    private List<List<BasicPoint>> exclusionContour;

    private bool dragNewRect;
    /// <summary>
    /// When false, dragging a corner of a four-point area keeps it rectangular; a press that
    /// creates a new rectangle sets it false.
    /// </summary>
    private bool dragFreestyle;
    /// <summary>
    /// The zone being edited; -1 when there is none.
    /// </summary>
    private int currentL2D = -1;

    public L2DLayer()
    {
        history = new History();
        L2DList = new StateTrackingList<SimpleStateChangeOriginator<BasicL2D>>();

        CrossCursor = CursorLoader.LoadCursor(Properties.Resources.Cross_Cursor);
        AimCursor = CursorLoader.LoadCursor(Properties.Resources.aim);
        // Handles start at 10 units until HandleSize sets them.
        handleSize = 10F;
    }

    public bool DisableRotation
    {
        get { return disableRotation; }
        set { disableRotation = value; }
    }

    /// <summary>
    /// Only stores the size; handles use it on the next composite.
    /// </summary>
    public float HandleSize
    {
        set {
            handleSize = value;
        }
    }


    public bool RenderAsCrop
    {
        get {
            return rasterCrop;
        }
        set
        {
            rasterCrop = value;
            MakeDirty();
        }
    }

    public event OnL2DChanged L2DChanged
    {
        add
        {
            mOnL2DChanged += value;
        }
        remove
        {
            mOnL2DChanged -= value;
        }
    }

    public event OnL2DSelected L2DSelected
    {
        add
        {
            mOnL2DSelected += value;
        }
        remove
        {
            mOnL2DSelected -= value;
        }
    }

    /// <summary>
    /// Areas (filled) and outlines that are drawn as excluded from the zones, in bitmap pixels.
    /// </summary>
    public List<List<Point>> ExclusionAreas
    {
        set
        {
            // ConvertAll builds new lists, so the caller's lists are not kept; a null value leaves
            // no exclusions.
            exclusionArea = value?.ConvertAll(area => area.ConvertAll(p => new BasicPoint(p.X, p.Y)));
            MakeDirty();
        }
    }

    public List<List<Point>> ExclusionContour
    {
        set
        {
            exclusionContour = value?.ConvertAll(area => area.ConvertAll(p => new BasicPoint(p.X, p.Y)));
            MakeDirty();
        }
    }

    public bool DragNewRect
    {
        get { return dragNewRect; }
        set { dragNewRect = value; }
    }

    /// <summary>
    /// A new list on each call, so adding or removing in it leaves the layer's list as it is.
    /// </summary>
    public List<BasicL2D> GetL2DList()
    {
        List<BasicL2D> list = new List<BasicL2D>();
        L2DList.ForEach(item => list.Add((BasicL2D)item));
        return list;
    }

    /// <summary>
    /// The added zone becomes the edited one, the list is hooked to the history and L2DChanged is
    /// raised.
    /// </summary>
    public void AddL2D(BasicL2D l2d)
    {
        L2DList.Add(l2d);
        currentL2D = L2DList.Count - 1;
        UpdateHistory();
        PostEvent();
    }

    /// <summary>
    /// currentL2D is pulled back to the last index when it falls off the end, e.g. three zones,
    /// current 2, remove index 1: the count is 2, so current becomes 1; removing the only zone
    /// leaves -1.
    /// </summary>
    public void RemoveL2D(int index)
    {
        L2DList.RemoveAt(index);
        if (currentL2D >= L2DList.Count)
            currentL2D = L2DList.Count - 1;
        UpdateHistory();
        PostEvent();
    }

    /// <summary>
    /// No range check is made.
    /// </summary>
    public BasicL2D GetL2DAtIndex(int index)
    {
        return (BasicL2D)L2DList[index];
    }

    public int L2DCount => L2DList.Count;

    public void ClearL2Ds(bool clearHistory)
    {
        L2DList.Clear();
        currentL2D = -1;
        currentHandle = null;
        // With clearHistory false the history keeps its entries while the list is emptied.
        if (clearHistory)
            history.ClearHistory();
        lastL2DCount = 0;
        MakeDirty();
    }

    /// <summary>
    /// Makes the zone the one edited; with checkCollision, a zone that overlaps another is refused.
    /// </summary>
    public bool SetCurrentL2D(int currentL2D, bool checkCollision)
    {
        if (currentL2D < 0 || currentL2D >= L2DList.Count)
            return false;
        if (checkCollision)
        {
            // The bounding boxes are compared with Touches at tolerance 0, not the outlines, so
            // zones are refused whenever their boxes meet.
            PririRen.BoundingBox bounds = GetL2DAtIndex(currentL2D).BoundingBox;
            for (int i = 0; i < L2DList.Count; i++)
            {
                if (i != currentL2D && GetL2DAtIndex(i).BoundingBox.Touches(bounds, 0))
                    return false;
            }
        }
        // The parameter has the field's name, so the field is reached through this.
        this.currentL2D = currentL2D;
        mOnL2DSelected?.Invoke();
        MakeDirty();
        return true;
    }

    private void UpdateHistory()
    {
        // The list keeps its changes in the layer's history, so they can be undone.
        L2DList.SetCommandTracker(history);
        lastL2DCount = L2DList.Count;
        changed = true;
    }

    /// <summary>
    /// Centred on the point: with handleSize 10, a handle at (50,50) spans 45 to 55 both ways;
    /// round for rotation, square otherwise, and a new square handle is filled yellow.
    /// </summary>
    private void DrawHandle(Graphics g, Pen p, Brush b, BasicPoint handlePosition, bool rotation, bool isNew)
    {
        PointF c = BasicPointToPointF(handlePosition);
        float h = handleSize / 2;
        if (rotation)
        {
            g.FillEllipse(b, c.X - h, c.Y - h, handleSize, handleSize);
            g.DrawEllipse(p, c.X - h, c.Y - h, handleSize, handleSize);
        }
        else
        {
            g.FillRectangle(isNew ? Brushes.Yellow : b, c.X - h, c.Y - h, handleSize, handleSize);
            g.DrawRectangle(p, c.X - h, c.Y - h, handleSize, handleSize);
        }
    }

    private PointF BasicPointToPointF(BasicPoint point)
    {
        return new PointF((float)point.x, (float)point.y);
    }

    private void DrawL2D(Graphics g, Pen p, Brush b, Brush mainHandles, BasicL2D l2d)
    {
        foreach (List<BasicPoint> area in l2d.UsableAreas)
        {
            // Fewer than two points make no outline; the first vertex of each area is drawn with
            // the mainHandles brush.
            if (area.Count < 2)
                continue;
            PointF[] points = area.ConvertAll(BasicPointToPointF).ToArray();
            g.DrawPolygon(p, points);
            for (int i = 0; i < area.Count; i++)
                DrawHandle(g, p, i == 0 ? mainHandles : b, area[i], false, false);
        }
    }

    private void DrawLabel(Graphics g, Font f, string label, BasicPoint location)
    {
        SizeF size = g.MeasureString(label, f);
        BasicVector delta = CalcLabelDelta(size);
        PointF at = BasicPointToPointF(location + delta);
        // A white box the size of the measured text sits behind it so the label reads over any
        // fill.
        g.FillRectangle(Brushes.White, at.X, at.Y, size.Width, size.Height);
        g.DrawString(label, f, Brushes.Black, at);
    }

    private BasicVector CalcLabelDelta(SizeF labelMeasures)
    {
        // The label is centred on its point.
        return new BasicVector(-labelMeasures.Width / 2, -labelMeasures.Height / 2);
    }

    private void DrawLineLabel(Graphics g, Font f, string label, BasicLine line)
    {
        DrawLabel(g, f, label, line.Start + line.Vector * 0.5);
    }

    private void DrawZoneLabel(Graphics g, BasicL2D l2d)
    {
        // Each side of each area gets its length in pixels, and the zone its area.
        using (Font font = new Font(FontFamily.GenericSansSerif, 8))
        {
            foreach (List<BasicPoint> area in l2d.UsableAreas)
            {
                for (int i = 0; i < area.Count; i++)
                {
                    // The modulo closes the outline: with four points the last side runs from
                    // point 3 back to point 0.
                    BasicLine side = new BasicLine(area[i], area[(i + 1) % area.Count]);
                    DrawLineLabel(g, font, side.Length.ToString("0"), side);
                }
            }
            DrawLabel(g, font, l2d.AreaOfBounds.ToString(), l2d.BoundingBox.Centroid);
        }
    }

    private void DrawL2DAndExclusions(Graphics g, Color fill, Color exclusionArea, Color exclusionContour,
                                      Pen p, Brush b, Brush h, BasicL2D curL2D, bool firstL2D)
    {
        using (Brush fillBrush = new SolidBrush(fill))
        {
            foreach (List<BasicPoint> area in curL2D.UsableAreas)
            {
                if (area.Count > 2)
                    g.FillPolygon(fillBrush, area.ConvertAll(BasicPointToPointF).ToArray());
            }
        }
        // Exclusions are drawn once per composite, with the first zone, after its fill and before
        // its outline and handles, so they cover that fill but not the outline; later zones draw
        // over them.
        if (firstL2D)
        {
            using (Brush areaBrush = new SolidBrush(exclusionArea))
            using (Pen contourPen = new Pen(exclusionContour))
            {
                foreach (List<BasicPoint> area in this.exclusionArea ?? new List<List<BasicPoint>>())
                {
                    if (area.Count > 2)
                        g.FillPolygon(areaBrush, area.ConvertAll(BasicPointToPointF).ToArray());
                }
                foreach (List<BasicPoint> contour in this.exclusionContour ?? new List<List<BasicPoint>>())
                {
                    if (contour.Count > 1)
                        g.DrawPolygon(contourPen, contour.ConvertAll(BasicPointToPointF).ToArray());
                }
            }
        }
        DrawL2D(g, p, b, h, curL2D);
    }

    private void DrawExternalElements(Graphics g)
    {
        // Outside the zones is shaded when the layer shows a crop.
        if (!rasterCrop || L2DList.Count == 0)
            return;
        // Starts as the whole layer; each area of three or more points is cut out, so the shade
        // falls only outside every zone.
        using (Region outside = new Region(new Rectangle(0, 0, Width, Height)))
        using (Brush shade = new SolidBrush(Color.FromArgb(128, Color.Black)))
        {
            foreach (BasicL2D l2d in GetL2DList())
            {
                foreach (List<BasicPoint> area in l2d.UsableAreas)
                {
                    if (area.Count < 3)
                        continue;
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddPolygon(area.ConvertAll(BasicPointToPointF).ToArray());
                        outside.Exclude(path);
                    }
                }
            }
            g.FillRegion(shade, outside);
        }
    }

    public override void Composite(RenderLayerTarget target, bool allowImmediate)
    {
        if (!Visible || target.immediateTarget == null)
            return;
        Graphics g = target.immediateTarget;
        DrawExternalElements(g);
        using (Pen pen = new Pen(Color.Lime, 1))
        using (Pen current = new Pen(Color.Yellow, 2))
        {
            for (int i = 0; i < L2DList.Count; i++)
            {
                BasicL2D l2d = GetL2DAtIndex(i);
                // The edited zone gets the 2-pixel yellow pen and, after it, its side and area
                // labels.
                DrawL2DAndExclusions(g, Color.FromArgb(rasterCrop ? 0 : 48, Color.Lime), Color.FromArgb(96, Color.Red), Color.Red,
                    i == currentL2D ? current : pen, Brushes.White, Brushes.Lime, l2d, i == 0);
                if (i == currentL2D)
                    DrawZoneLabel(g, l2d);
            }
        }
    }

    /// <summary>
    /// The corner of the zone within tolerance of the location (vertex -1 for a point inside an
    /// area); null, which callers must treat as no hit, elsewhere.
    /// </summary>
    private BasicL2D.L2DHit HitTest(int index, BasicPoint location, double tolerance)
    {
        if (index < 0 || index >= L2DList.Count)
            return null;
        List<List<BasicPoint>> areas = GetL2DAtIndex(index).UsableAreas;
        // Corners are tried over all areas before any interior, so a corner wins even where it
        // lies inside another area.
        for (int a = 0; a < areas.Count; a++)
        {
            for (int v = 0; v < areas[a].Count; v++)
            {
                if (areas[a][v].DistanceFrom(location) <= tolerance)
                    return new BasicL2D.L2DHit { area = a, vertex = v };
            }
        }
        for (int a = 0; a < areas.Count; a++)
        {
            if (BasicL2D.InPolygon(areas[a], location))
                return new BasicL2D.L2DHit { area = a, vertex = -1 };
        }
        return null;
    }

    /// <summary>
    /// A left press on a corner of the edited zone takes it, inside an area takes the area, on
    /// empty ground starts a new rectangle when DragNewRect is set.
    /// </summary>
    public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        if (!base.MouseButtonDown(buttons, cursorBitmapLocation) || buttons != MouseButtons.Left)
            return false;
        // The press may switch the edited zone first, so the hit below is tested against the zone
        // just picked.
        int index = mouseDownPoint(cursorBitmapLocation);
        if (index >= 0 && index != currentL2D)
            SetCurrentL2D(index, false);
        currentHandle = Hit(new BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y));
        if (currentHandle == null && dragNewRect)
        {
            BasicPoint corner = new BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y);
            // Vertex 2 is held so that Drag's rectangle rule keeps vertex 0, its opposite, at the
            // press point while the mouse moves.
            AddL2D(new BasicL2D(corner, new BasicVector(1, 1)));
            currentHandle = new BasicL2D.L2DHit { area = 0, vertex = 2 };
            dragFreestyle = false;
        }
        // Capture opens a transaction on the list that MouseButtonUp closes, so all changes of the
        // drag fall between the two.
        capturedInput = currentHandle != null;
        if (capturedInput)
            L2DList.StartTransaction();
        return capturedInput;
    }

    public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
    {
        // Read before calling base so the value seen is the one set at the press.
        bool wasCaptured = capturedInput;
        base.MouseButtonUp(buttons, cursorBitmapLocation);
        if (!wasCaptured)
            return false;
        L2DList.EndTransaction();
        currentHandle = null;
        UpdateHistory();
        PostEvent();
        return true;
    }

    /// <summary>
    /// Drags what was taken; otherwise only the cursor follows what is under the mouse.
    /// </summary>
    public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
    {
        cursorChanged = false;
        if (disabled)
            return false;
        if (capturedInput)
        {
            Drag(cursorBitmapLocation, newBitmapLocation, ref cursorChanged);
            return true;
        }
        UpdateCursor(cursorBitmapLocation, newBitmapLocation, ref cursorChanged);
        return false;
    }

    private BasicL2D.L2DHit UpdateCursor(PointF cursorBitmapLocation, PointF newBitmapLocation, ref bool cursorChanged)
    {
        BasicL2D.L2DHit hit = Hit(new BasicPoint(newBitmapLocation.X, newBitmapLocation.Y));
        // Two misses count as the same, and two hits only when area and vertex both match.
        bool same = (hit == null && lastHandle == null) || (hit != null && lastHandle != null && hit.area == lastHandle.area && hit.vertex == lastHandle.vertex);
        cursorChanged = !same;
        lastHandle = hit;
        UpdateMouseCursor(hit);
        return hit;
    }


    private void Drag(PointF cursorBitmapLocation, PointF newBitmapLocation, ref bool cursorChanged)
    {
        // A corner moves to the mouse (a new rectangle keeps its right angles); an area moves by
        // the mouse's way.
        BasicL2D l2d = new BasicL2D(GetL2DAtIndex(currentL2D));
        // The zone is copied with the BasicL2D copy constructor, the copy's area edited in place
        // and then stored back through SetL2D.
        List<BasicPoint> area = l2d.UsableAreas[currentHandle.area];
        BasicPoint to = new BasicPoint(newBitmapLocation.X, newBitmapLocation.Y);
        if (currentHandle.vertex < 0)
        {
            // delta is the move since the previous mouse event, so the whole area follows the
            // mouse step by step.
            BasicVector delta = to - new BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y);
            for (int i = 0; i < area.Count; i++)
                area[i] = area[i] + delta;
        }
        else if (area.Count == 4 && !dragFreestyle)
        {
            // E.g. held vertex 2, opposite vertex 0 at (0,0), mouse at (30,20): vertex 2 becomes
            // (30,20), vertex 3 (0,20) and vertex 1 (30,0), an axis-aligned rectangle again.
            int opposite = (currentHandle.vertex + 2) % 4;
            BasicPoint fixedCorner = area[opposite];
            area[currentHandle.vertex] = to;
            area[(currentHandle.vertex + 1) % 4] = currentHandle.vertex % 2 == 0 ? new BasicPoint(fixedCorner.x, to.y) : new BasicPoint(to.x, fixedCorner.y);
            area[(currentHandle.vertex + 3) % 4] = currentHandle.vertex % 2 == 0 ? new BasicPoint(to.x, fixedCorner.y) : new BasicPoint(fixedCorner.x, to.y);
        }
        else
        {
            area[currentHandle.vertex] = to;
        }
        SetL2D(currentL2D, l2d);
        NotifyLocationChange(new BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y), to);
        cursorChanged = false;
    }

    /// <summary>
    /// The index of the zone under the point (or with a corner at it), -1 for none.
    /// </summary>
    private int mouseDownPoint(PointF a)
    {
        BasicPoint p = new BasicPoint(a.X, a.Y);
        for (int i = 0; i < L2DList.Count; i++)
        {
            // Zones are tried in list order, so the lowest index wins where they overlap.
            if (HitTest(i, p, System.Math.Max(pickTolerance, handleSize / 2)) != null)
                return i;
        }
        return -1;
    }

    private void UpdateL2DPoint()
    {
        changed = true;
        MakeDirty();
    }

    private void PostEvent()
    {
        changed = false;
        MakeDirty();
        mOnL2DChanged?.Invoke();
    }

    /// <summary>
    /// Replaces the item through ModifyItem on the tracked list; L2DChanged is not raised here but
    /// by PostEvent.
    /// </summary>
    public void SetL2D(int l2dIndex, BasicL2D curL2d)
    {
        L2DList.ModifyItem(l2dIndex, curL2d);
        UpdateL2DPoint();
    }

    private void RotateL2D(ref BasicPoint point, Degree degree)
    {
        // Turns the point about the centre of the edited zone, unless rotation is disabled.
        if (disableRotation || currentL2D < 0)
            return;
        BasicPoint c = GetL2DAtIndex(currentL2D).BoundingBox.Centroid;
        double r = degree.Radians, cos = System.Math.Cos(r), sin = System.Math.Sin(r);
        // A standard rotation about the centroid, e.g. centre (0,0), point (10,0), 90 degrees
        // gives (0,10).
        point = new BasicPoint(c.x + (point.x - c.x) * cos - (point.y - c.y) * sin, c.y + (point.x - c.x) * sin + (point.y - c.y) * cos);
    }

    private void NotifyLocation(BasicPoint location)
    {
        lastButtonEventLocation = BasicPointToPointF(location);
    }

    private void NotifyLocationChange(BasicPoint a, BasicPoint b)
    {
        NotifyLocation(b);
        UpdateL2DPoint();
    }

    private static void ChangeCursor(BasicL2D.L2DHit curHi)
    {
        // No hit gives the default arrow, an area the move cursor and a corner the cross.
        Cursor.Current = curHi == null ? Cursors.Default : curHi.vertex < 0 ? Cursors.SizeAll : (CrossCursor ?? Cursors.Cross);
    }

    private static void MustReplaceArrow(BasicL2D.L2DHit cr)
    {
        // Over a corner the arrow gives way to the aim.
        if (cr != null && cr.vertex >= 0)
            Cursor.Current = AimCursor ?? Cursors.Cross;
    }

    private void UpdateMouseCursor(BasicL2D.L2DHit curHi)
    {
        // Sets the layer's currentCursor, then, over a corner, Cursor.Current to the aim cursor.
        currentCursor = curHi == null ? Cursors.Default : curHi.vertex < 0 ? Cursors.SizeAll : (CrossCursor ?? Cursors.Cross);
        MustReplaceArrow(curHi);
    }

    private BasicL2D.L2DHit Hit(BasicPoint pCur)
    {
        // Only the edited zone is tested; with currentL2D at -1 HitTest returns null.
        return HitTest(currentL2D, pCur, System.Math.Max(pickTolerance, handleSize / 2));
    }

}
