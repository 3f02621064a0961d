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
                return physicalPixelSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                physicalPixelSize = value;
            }
        }

        public double PickTolerance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pickTolerance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                pickTolerance = value;
            }
        }

        public bool CapturedInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return capturedInput;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                capturedInput = value;
            }
        }

        public override bool Disabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disabled = value;
                if (value)
                    capturedInput = false;
            }
        }

        /// <summary>
        /// Pairs with RestoreLastDisabledState; lastSavedState holds one value, so a second save
        /// overwrites the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveDisabledState()
        {
            lastSavedState = disabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestoreLastDisabledState()
        {
            if (lastSavedState.HasValue)
                Disabled = lastSavedState.Value;
            lastSavedState = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
        {
            // The base layer only notes the press; it is handled when the layer is enabled.
            if (disabled)
                return false;
            activeButtons |= buttons;
            lastButtonEventLocation = cursorBitmapLocation;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
        {
            if (disabled)
                return false;
            activeButtons &= ~buttons;
            lastButtonEventLocation = cursorBitmapLocation;
            capturedInput = false;
            return true;
        }

        /// <summary>
        /// cursorChanged is always assigned, so overrides must set it as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool MouseMove(PointF cursorBitmapLocation, PointF newBitmapLocation, out bool cursorChanged)
        {
            cursorChanged = false;
            return !disabled && capturedInput;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawnLayer()
        {
            pickTolerance = 3;
            physicalPixelSize = 1;
            visible = true;
        }
    }
}
