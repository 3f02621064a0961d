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
				return default;
            }
        }

        public virtual EditableBitmap ActiveData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitmapLayer()
        {
        }

        /// <summary>
        /// createBitmap defaults to false, so without it only the size is given and no bitmap is
        /// promised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitmapLayer(int bmpWidth, int bmpHeight, bool createBitmap = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetTrimRect(Rectangle trimTo)
        {
        }

        public override bool Visible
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

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetBitmap(EditableBitmap source)
        {
        }

        /// <summary>
        /// Draws onto the target without blending, unlike Composite; allowImmediate is passed
        /// through from the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CompositeNoBlend(RenderLayerTarget target, bool allowImmediate)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Composite(RenderLayerTarget target, bool allowImmediate)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
			return default;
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
