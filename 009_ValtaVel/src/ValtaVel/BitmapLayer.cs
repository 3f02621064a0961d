namespace ValtaVel
{
    using global::System;
    using global::System.Drawing;
    using global::System.Drawing.Imaging;
    using global::System.Runtime.CompilerServices;
    using global::System.Windows.Forms;
    using global::Imaging;

    /// <summary>
    /// A render layer backed by an editable bitmap, with an optional trimmed copy after
    /// SetTrimRect.
    /// </summary>
    public class BitmapLayer : RenderLayer, IDisposable
    {
        /// <summary>
        /// Every master bitmap uses 32-bit ARGB, so per-pixel code can assume four bytes a pixel
        /// with alpha.
        /// </summary>
        protected const PixelFormat MasterBitmapFormat = PixelFormat.Format32bppArgb;

        protected EditableBitmap data;

        /// <summary>
        /// Filled by trimming; ActiveData is virtual so subclasses can choose between data and this
        /// copy.
        /// </summary>
        protected EditableBitmap trimmedData;

        public CompositingModes compositingMode;

        protected bool disposed;

        protected EditableBitmap Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return data;
            }
        }

        public virtual EditableBitmap ActiveData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return trimmedData ?? data;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitmapLayer()
        {
            visible = true;
        }

        /// <summary>
        /// createBitmap defaults to false, so without it only the size is given and no bitmap is
        /// promised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitmapLayer(int bmpWidth, int bmpHeight, bool createBitmap = false)
        {
            visible = true;
            originalRect = new Rectangle(0, 0, bmpWidth, bmpHeight);
            trimRect = originalRect;
            if (createBitmap)
                data = new EditableBitmap(bmpWidth, bmpHeight, MasterBitmapFormat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetTrimRect(Rectangle trimTo)
        {
            base.SetTrimRect(trimTo);
            trimmedData?.Dispose();
            trimmedData = null;
            if (data != null && trimRect != originalRect && !trimRect.IsEmpty)
                trimmedData = new EditableBitmap(data.Bitmap.Clone(trimRect, MasterBitmapFormat));
            MakeDirty();
        }

        public override bool Visible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return visible && ActiveData != null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.Visible = value;
            }
        }

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disposed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                trimmedData?.Dispose();
                data?.Dispose();
            }
            trimmedData = null;
            data = null;
            disposed = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetBitmap(EditableBitmap source)
        {
            data = source;
            trimmedData?.Dispose();
            trimmedData = null;
            originalRect = source == null ? Rectangle.Empty : new Rectangle(0, 0, source.Width, source.Height);
            trimRect = originalRect;
            MakeDirty();
        }

        /// <summary>
        /// Draws onto the target without blending, unlike Composite; allowImmediate is passed
        /// through from the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CompositeNoBlend(RenderLayerTarget target, bool allowImmediate)
        {
            if (!Visible)
                return;
            using (Graphics g = Graphics.FromImage(target.BufferedTarget.Bitmap))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImage(ActiveData.Bitmap, trimRect.IsEmpty ? originalRect : trimRect);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Composite(RenderLayerTarget target, bool allowImmediate)
        {
            if (!Visible)
                return;
            Rectangle area = trimRect.IsEmpty ? originalRect : trimRect;
            if (trimmedData == null)
            {
                target.BlendFrom(ActiveData);
                return;
            }
            using (Graphics g = Graphics.FromImage(target.BufferedTarget.Bitmap))
                g.DrawImage(ActiveData.Bitmap, area);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "BitmapLayer " + Name + " " + Width + " x " + Height + (Visible ? "" : " (hidden)");
        }

        /// <summary>
        /// Normal is the only compositing mode, and it is the default value of the public field.
        /// </summary>
        public enum CompositingModes
        {
            Normal
        }
    }
}
