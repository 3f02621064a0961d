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
				return default;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool AllCropCursors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
            }
        }

        public bool Bendable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Read-only and computed, with no setter.
        /// </summary>
        public bool InStartingPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return true;
            }
        }

        /// <summary>
        /// The width and height are the bitmap extent the crop works within.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CropLayer(int width, int height)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Composite(RenderLayerTarget target, bool allowImmediate)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
        {
			return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
        {
			return true;
        }

        /// <summary>
        /// cursorChanged is always assigned, so callers can test it after any call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
        {
			cursorChanged = false;
			return default;
        }

        /// <summary>
        /// Returns all four corners separately because a crop need not stay a rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetCropCorners(out Point leftTop, out Point rightTop, out Point leftBottom, out Point rightBottom)
        {
			leftTop = default(Point);
			rightTop = default(Point);
			leftBottom = default(Point);
			rightBottom = default(Point);
        }

        /// <summary>
        /// Gives the crop as one Rectangle, which can only describe an axis-aligned box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rectangle GetCropAsRectangle()
        {
			return default;
        }
    }
}
