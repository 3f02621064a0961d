using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using PririRen;


namespace ValtaVel
{
    /// <summary>
    /// Base for one off-screen layer: tracks its size, trim area, dirty area and visibility, and
    /// composites onto a target.
    /// </summary>
    public class RenderLayer
    {
        /// <summary>
        /// the initialized size of this layer
        /// </summary>
        protected Rectangle originalRect;

        /// <summary>
        /// the name of the layer
        /// </summary>
        private string _name;

        /// <summary>
        /// the rectangle in which to actually render - try not to write outside this
        /// </summary>
        protected Rectangle trimRect;

        /// <summary>
        /// the current dirty rectangle for this layer
        /// </summary>
        protected Rectangle dirty;

        /// <summary>
        /// an event to fire to let people know our dirty value changed
        /// </summary>
        private DirtyChangedHandler onDirtyChanged;

        /// <summary>
        /// is this layer visible
        /// </summary>
        protected bool visible;

        /// <summary>
        /// is this layer disabled
        /// </summary>
        protected bool disabled;

        /// <summary>
        /// the current cursor for this layer. used for direct onscreen display only
        /// </summary>
        protected System.Windows.Forms.Cursor currentCursor;

        /// <summary>
        /// get the width of this layer
        /// </summary>
        public int Width { get { return originalRect.Width; } }

        /// <summary>
        /// get the height of this layer
        /// </summary>
        public int Height { get { return originalRect.Height; } }

        /// <summary>
        /// get/set the name of this layer
        /// </summary>
        public string Name
        {
            get { return _name; }

            set { _name = value; }
        }


        public virtual void SetTrimRect(Rectangle trimTo)
        {
            // Intersecting only ever shrinks the trim area; if the rectangles do not overlap it
            // becomes empty and stays so.
            trimRect.Intersect(trimTo);
        }
        #region Operators

        /// <summary>
        /// gets the rectangle of this channel
        /// </summary>
        /// <returns>the channel's rectangle.</returns>
        public Rectangle GetRectangle()
        {
            return originalRect;
        }

        #endregion

        #region Dirty

        /// <summary>
        /// the dirty rectangle for this render state
        /// </summary>
        public Rectangle Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
                NotifyDirty();
            }
        }

        // delegate function used by OnDirtyChanged event handler
        public delegate void DirtyChangedHandler(Object sender, object data);

        /// <summary>
        /// is our dirty flag set?
        /// </summary>
        /// <returns>the dirty flag state</returns>
        public bool IsDirty()
        {
            return !dirty.IsEmpty;
        }

        /// <summary>
        /// make our dirty flag set.
        /// </summary>
        protected void MakeDirty()
        {
            // The whole layer needs drawing again.
            Dirty = originalRect;
        }

        /// <summary>
        /// add/remove the event used by OnDirtyChanged
        /// </summary>
        public event DirtyChangedHandler OnDirtyChanged
        {
            add
            {
                onDirtyChanged += value;
            }
            remove
            {
                onDirtyChanged -= value;
            }
        }

        private void NotifyDirty()
        {
            onDirtyChanged?.Invoke(this, dirty);
        }

        #endregion

        public virtual bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                MakeDirty();
            }
        }

        public virtual bool Disabled
        {
            get { return disabled; }
            set
            {
                disabled = value;
            }
        }

        /// <summary>
        /// composite without blending - basically a bitmap blit
        /// </summary>
        public virtual void CompositeNoBlend(RenderLayerTarget target, bool allowImmediate)
        {
            // A layer without a bitmap of its own has nothing to blend: the same as Composite.
            Composite(target, allowImmediate);
        }

        /// <summary>
        /// composite this RenderLayer onto a target, clearing appropriate flags and marking
        /// appropriate areas dirty
        /// </summary>
        /// <param name="target">our composite target</param>
        /// <param name="allowImmediate">allow rendering to the target physically</param>
        public virtual void Composite(RenderLayerTarget target, bool allowImmediate)
        {
            // This layer draws nothing of its own; having been composited, it is clean.
            Dirty = Rectangle.Empty;
        }

        #region IRender Members


        public System.Windows.Forms.Cursor CurrentCursor
        {
            get
            {
                return currentCursor;
            }
            set
            {
                currentCursor = value;
            }
        }

        #endregion
    }
}
