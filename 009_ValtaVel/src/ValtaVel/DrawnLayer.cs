namespace ValtaVel
{
    using global::System;
    using global::System.Drawing;
    using global::System.Runtime.CompilerServices;
    using global::System.Windows.Forms;

    /// <summary>
    /// Base class for layers that take mouse input; each handler returns a bool for its caller.
    /// </summary>
    public class DrawnLayer : RenderLayer
    {
        protected MouseButtons activeButtons;

        protected PointF lastButtonEventLocation;

        protected double physicalPixelSize;

        protected double pickTolerance;

        protected bool capturedInput;

        /// <summary>
        /// Nullable, so "no saved state" can be told apart from a saved true or false.
        /// </summary>
        protected bool? lastSavedState;

        public double PhysicalPixelSize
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

        public double PickTolerance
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

        public bool CapturedInput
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

        public override bool Disabled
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
        /// Pairs with RestoreLastDisabledState; lastSavedState holds one value, so a second save
        /// overwrites the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveDisabledState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestoreLastDisabledState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
        {
			return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
        {
			return true;
        }

        /// <summary>
        /// cursorChanged is always assigned, so overrides must set it as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
        {
			cursorChanged = false;
			return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawnLayer()
        {
        }
    }
}
