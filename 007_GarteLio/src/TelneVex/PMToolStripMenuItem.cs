/*
 * Base for the editor's tool menu items, each tied to one AbstractPickHandler and, through a weak
 * reference, to its form. A click, or resting the pointer on the item with no mouse button down
 * until the hover timer ticks, ends in Activate, which passes the item to the form's ActivateTool.
 * Each tick also refreshes the picture and copies the handler's Enabled state. The picture is the
 * after image while the handler is active and the before image otherwise. EnterToolMode checks the
 * item and adds it as a message filter; ExitToolMode unchecks it and removes the filter.
 */
namespace TelneVex
{
    using GarviZo;
    using FenreLor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using ObtaNor.TelneVex.Properties;

    public abstract partial class PMToolStripMenuItem : ToolStripMenuItem, PMTool, IDisposable, IMessageFilter
    {
        private Timer hoverTimer;
        private IContainer components;
        private AbstractPickHandler pickHandler;
        /// <summary>
        /// Weak, so the item does not keep its form alive; PMForm returns null once the form is
        /// collected. The setter must have run before the getter, since the getter dereferences
        /// this field.
        /// </summary>
        private WeakReference pmFormReference;
        private static readonly int LongInterval = 1000;
        private static readonly int ShortInterval = 500;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractPickHandler PickHandler
        {
            get
            {
                return this.pickHandler;
            }
            set
            {
                this.pickHandler = value;
                // SetImage reads PickHandler.IsActive, so the handler assigned here must not be
                // null.
                this.SetImage();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TelneVexForm PMForm
        {
            get
            {
                return (TelneVexForm)this.pmFormReference.Target;
            }
            set
            {
                this.pmFormReference = new WeakReference(value);
            }
        }

        public PMTool FindTool(AbstractPickHandler handler) => 
            this.PickHandler == handler ? this : null;

        /// <summary>
        /// Exact type match: a handler whose type derives from handlerType does not match.
        /// </summary>
        public PMTool FindHandler(Type handlerType) => 
            this.PickHandler.GetType() == handlerType ? this : null;

        public void SetImage()
        {
            this.Image = this.CurrentImage;
        }

        public Image CurrentImage =>
            this.PickHandler.IsActive ? this.AfterImage : this.BeforeImage;

        public virtual Image AfterImage { get; set; }

        public virtual Image BeforeImage { get; set; }

        /// <summary>
        /// The item's activation: it hands the tool to its form, which switches it on or off.
        /// </summary>
        public virtual void Activate()
        {
            this.PMForm?.ActivateTool(this);
        }

        /// <summary>
        /// Sets up the hover timer: resting the pointer on the item for LongInterval clicks it.
        /// </summary>
        protected PMToolStripMenuItem()
        {
            this.components = new Container();
            // Created inside components, so Dispose, which disposes the container, also disposes
            // the timer.
            this.hoverTimer = new Timer(this.components);
            this.hoverTimer.Interval = LongInterval;
            this.hoverTimer.Tick += new EventHandler(this.HoverTimer_Tick);
            this.Click += new EventHandler(this.OnToolEvent);
        }

        /// <summary>
        /// Runs the parameterless constructor first, then assigns through the property so the
        /// picture is set right away.
        /// </summary>
        protected PMToolStripMenuItem(AbstractPickHandler abstracPickHandler) : this()
        {
            this.PickHandler = abstracPickHandler;
        }

        /// <summary>
        /// The item is enabled exactly when its handler is.
        /// </summary>
        public void ValidateMenuState()
        {
            this.Enabled = this.PickHandler.Enabled;
        }

        /// <summary>
        /// Registered while in tool mode; the item only listens, every message goes on to its
        /// control.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            return false;
        }

        public void EnterToolMode()
        {
            this.Checked = true;
            Application.AddMessageFilter(this);
        }

        public void ExitToolMode()
        {
            this.Checked = false;
            Application.RemoveMessageFilter(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IContainer components = this.components;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.hoverTimer.Enabled = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Stopping here makes the next OnMouseEnter start a fresh LongInterval wait.
            this.hoverTimer.Enabled = false;
            base.OnMouseLeave(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClickOnHover()
        {
            // A held button, as during a drag, blocks the hover click; the timer keeps ticking and
            // tries again each LongInterval.
            if (Control.MouseButtons == MouseButtons.None)
            {
                // Stopped before the click so one hover gives one click; leaving and re-entering
                // the item re-arms it.
                this.hoverTimer.Enabled = false;
                this.OnClick(new EventArgs());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HoverTimer_Tick(object sender, EventArgs e)
        {
            this.SetImage();
            this.ValidateMenuState();
            // Bounds is in the parent's client coordinates, so the pointer's screen position is
            // converted through Parent first.
            if (this.Bounds.Contains(this.Parent.PointToClient(Control.MousePosition)))
            {
                this.ClickOnHover();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnToolEvent(object sender, EventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// Through PMTool the item's visibility is whether it is available in its menu.
        /// </summary>
        bool PMTool.Visible
        {
            // Available holds the item's own setting, whereas ToolStripItem.Visible also reports
            // false while the containing menu is not shown.
            get
            {
                return this.Available;
            }
            set
            {
                this.Available = value;
            }
        }
    }
}
