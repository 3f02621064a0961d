namespace ValtaVel
{
    using global::System;
    using global::System.Drawing;
    using global::System.Runtime.CompilerServices;
    using global::System.Windows.Forms;

    /// <summary>
    /// An interactive crop overlay: it holds the crop and the handle being dragged, and changes the
    /// cursor over handles.
    /// </summary>
    public class CropLayer : DrawnLayer
    {
        public Crop crop;

        /// <summary>
        /// Public, so outside code can read or change which handle a drag is moving.
        /// </summary>
        public Crop.GrabHandle currentHandle;

        private bool _allCropCursors;

        private float _handleSize;

        private int _width;

        private int _height;

        /// <summary>
        /// Kept next to currentHandle so a handle change can be detected between moves.
        /// </summary>
        private Crop.GrabHandle _lastHandle;

        public Brush SolidFillBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return crop.SolidFillBrush;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                crop.SolidFillBrush = value;
            }
        }

        public bool AllCropCursors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _allCropCursors;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allCropCursors = value;
            }
        }

        /// <summary>
        /// Write-only: the size can be set but not read back through this property.
        /// </summary>
        public float HandleSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _handleSize = value;
            }
        }

        public bool Bendable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return crop.Bendable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                crop.Bendable = value;
                MakeDirty();
            }
        }

        /// <summary>
        /// Read-only and computed, with no setter: whether the crop still covers the whole extent.
        /// </summary>
        public bool InStartingPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return crop.UpperLeft.x == 0 && crop.UpperLeft.y == 0 && crop.LowerRight.x == _width && crop.LowerRight.y == _height
                    && crop.UpperRight.x == _width && crop.UpperRight.y == 0 && crop.LowerLeft.x == 0 && crop.LowerLeft.y == _height;
            }
        }

        /// <summary>
        /// The width and height are the bitmap extent the crop works within.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CropLayer(int width, int height)
        {
            _width = width;
            _height = height;
            _handleSize = 8;
            crop = new Crop(width, height);
            originalRect = new Rectangle(0, 0, width, height);
            trimRect = originalRect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Composite(RenderLayerTarget target, bool allowImmediate)
        {
            if (!Visible || target.immediateTarget == null)
                return;
            crop.Render(target.immediateTarget, _handleSize, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
        {
            if (!base.MouseButtonDown(buttons, cursorBitmapLocation))
                return false;
            currentHandle = crop.HitTest(new GarviZo.BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y), System.Math.Max(pickTolerance, _handleSize / 2));
            capturedInput = buttons == MouseButtons.Left && (currentHandle != Crop.GrabHandle.NONE || _allCropCursors);
            return capturedInput;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
        {
            bool wasDragging = capturedInput;
            currentHandle = Crop.GrabHandle.NONE;
            base.MouseButtonUp(buttons, cursorBitmapLocation);
            if (wasDragging)
                MakeDirty();
            return wasDragging;
        }

        /// <summary>
        /// While a handle is held the crop follows the mouse; otherwise the cursor shows the handle
        /// under it. cursorChanged is always assigned, so callers can test it after any call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
        {
			cursorChanged = false;
            if (disabled)
                return false;
            if (capturedInput)
            {
                crop.Drag(currentHandle, new GarviZo.BasicPoint(cursorBitmapLocation.X, cursorBitmapLocation.Y), new GarviZo.BasicPoint(newBitmapLocation.X, newBitmapLocation.Y));
                MakeDirty();
                return true;
            }
            Crop.GrabHandle handle = crop.HitTest(new GarviZo.BasicPoint(newBitmapLocation.X, newBitmapLocation.Y), System.Math.Max(pickTolerance, _handleSize / 2));
            switch (handle)
            {
                case Crop.GrabHandle.UL:
                case Crop.GrabHandle.LR: currentCursor = Cursors.SizeNWSE; break;
                case Crop.GrabHandle.UR:
                case Crop.GrabHandle.LL: currentCursor = Cursors.SizeNESW; break;
                case Crop.GrabHandle.TOP:
                case Crop.GrabHandle.BOTTOM: currentCursor = Cursors.SizeNS; break;
                case Crop.GrabHandle.LEFT:
                case Crop.GrabHandle.RIGHT: currentCursor = Cursors.SizeWE; break;
                default: currentCursor = _allCropCursors ? Cursors.SizeAll : Cursors.Default; break;
            }
            cursorChanged = handle != _lastHandle;
            _lastHandle = handle;
            return false;
        }

        /// <summary>
        /// Returns all four corners separately because a crop need not stay a rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetCropCorners(out Point leftTop, out Point rightTop, out Point leftBottom, out Point rightBottom)
        {
			leftTop = new Point((int)System.Math.Round(crop.UpperLeft.x), (int)System.Math.Round(crop.UpperLeft.y));
			rightTop = new Point((int)System.Math.Round(crop.UpperRight.x), (int)System.Math.Round(crop.UpperRight.y));
			leftBottom = new Point((int)System.Math.Round(crop.LowerLeft.x), (int)System.Math.Round(crop.LowerLeft.y));
			rightBottom = new Point((int)System.Math.Round(crop.LowerRight.x), (int)System.Math.Round(crop.LowerRight.y));
        }

        /// <summary>
        /// Gives the crop as one Rectangle, which can only describe an axis-aligned box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rectangle GetCropAsRectangle()
        {
            // The box around the four corners.
            Point lt, rt, lb, rb;
            GetCropCorners(out lt, out rt, out lb, out rb);
            int left = System.Math.Min(lt.X, lb.X), top = System.Math.Min(lt.Y, rt.Y);
            return Rectangle.FromLTRB(left, top, System.Math.Max(rt.X, rb.X), System.Math.Max(lb.Y, rb.Y));
        }
    }
}
