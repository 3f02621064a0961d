/*
 * Shows a zoomed view of a bitmap around a cursor point in a small tool window, with a red circle
 * for the brush size. Every property setter calls Invalidate, so the Paint handler redraws with
 * the new values. A mouse press changes the zoom and a double-click hides or shows the window.
 * While it has an owner control, it follows that control's Move events, and it unsubscribes from
 * them in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ValtaVel
{
    public class BitmapMagnifier : Form
    {
        private Bitmap magnifiedSource;
        private double zoomLevel;
        private Point cursorLocation;
        private double zoomFactor;
        private float cursorSize;
        private System.Windows.Forms.Control ownerControl;
        private System.ComponentModel.IContainer components;
        public double ZoomLevel
        {
            get { return zoomLevel; }
            set { zoomLevel = value; Invalidate(); }
        }

        /// <summary>
        /// Screen pixels per bitmap pixel in the owner; the magnifier zooms on top of it.
        /// </summary>
        public double BitmapScaling
        {
            get { return zoomFactor; }
            set { zoomFactor = value; Invalidate(); }
        }

        public Bitmap Source
        {
            set { magnifiedSource = value; Invalidate(); }
        }

        public Point CursorLocation
        {
            set {
                cursorLocation = value;
                Invalidate();
            }
        }

        public float CurrentBrushSize
        {
            set {
                cursorSize = value;
                Invalidate();
            }
        }


        public BitmapMagnifier(Bitmap magnifiedSource, Control owner)
        {
            this.magnifiedSource = magnifiedSource;
            ownerControl = owner;
            zoomLevel = 4;
            zoomFactor = 1;
            InitializeComponent();
            // With a null owner the window does not follow anything, and ToggleHide shows it with
            // no owner form.
            if (owner != null)
                owner.Move += ControlMoved;
        }


        private void RenderControl(object sender, PaintEventArgs e)
        {
            // The bitmap around the cursor, zoomed to fill the window, with the brush outline.
            e.Graphics.Clear(Color.Black);
            if (magnifiedSource == null || zoomLevel <= 0)
                return;
            // Combines the magnifier zoom with the owner's scaling, and a non-positive scaling
            // counts as 1. Example: zoom 4 and scaling 2 give 8 screen pixels per bitmap pixel, so
            // a 200-pixel client area shows 25 bitmap pixels, centred on the cursor.
            double scale = zoomLevel * (zoomFactor > 0 ? zoomFactor : 1);
            float width = (float)(ClientSize.Width / scale), height = (float)(ClientSize.Height / scale);
            RectangleF source = new RectangleF(cursorLocation.X - width / 2, cursorLocation.Y - height / 2, width, height);
            // Nearest-neighbour sampling draws each bitmap pixel as a sharp block instead of
            // blurring it.
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            e.Graphics.DrawImage(magnifiedSource, ClientRectangle, source, GraphicsUnit.Pixel);
            // The brush size is in bitmap pixels, so it gets the same scale as the image. The
            // circle is centred in the window because the cursor is always at the centre of the
            // source rectangle.
            float brush = (float)(cursorSize * scale);
            e.Graphics.DrawEllipse(Pens.Red, (ClientSize.Width - brush) / 2, (ClientSize.Height - brush) / 2, brush, brush);
        }

        private void Clicked(object sender, EventArgs e)
        {
            ToggleHide(sender, e);
        }

        /// <summary>
        /// Example: from 4, right presses give 2, then 1, then stay at 1; other buttons give 8,
        /// then 16, then stay at 16.
        /// </summary>
        private void f_MouseDown(object sender, MouseEventArgs e)
        {
            // The right button zooms out, any other zooms in, between 1x and 16x.
            ZoomLevel = e.Button == MouseButtons.Right ? System.Math.Max(1, zoomLevel / 2) : System.Math.Min(16, zoomLevel * 2);
        }

        private void ToggleHide(object sender, EventArgs e)
        {
            // Showing with the owner's form as owner keeps the magnifier above that form.
            if (Visible)
                Hide();
            else
                Show(ownerControl?.FindForm());
        }

        /// <summary>
        /// This hides Form.Location rather than overriding it, so only code that sets Location
        /// through this type gets the clamping.
        /// </summary>
        public Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                SetLocation(value);
            }
        }

        public void SetLocation(Point location)
        {
            // Placed at the point, kept on that screen.
            Rectangle screen = Screen.FromPoint(location).WorkingArea;
            // Clamps the window inside the working area. Example: an area from 0 to 1920 wide and
            // a width of 200 turn X 1900 into min(1900, 1720) = 1720.
            base.Location = new Point(System.Math.Max(screen.Left, System.Math.Min(location.X, screen.Right - Width)), System.Math.Max(screen.Top, System.Math.Min(location.Y, screen.Bottom - Height)));
        }



        private void ControlMoved(object sender, EventArgs e)
        {
            // The magnifier stays beside the owner's top right corner as the owner moves.
            if (ownerControl == null)
                return;
            // The owner's top-right corner, converted to screen coordinates.
            SetLocation(ownerControl.PointToScreen(new Point(ownerControl.Width, 0)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ownerControl != null)
                    ownerControl.Move -= ControlMoved;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            ClientSize = new Size(200, 200);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "BitmapMagnifier";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Magnifier";
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Paint += RenderControl;
            MouseDown += f_MouseDown;
            DoubleClick += Clicked;
            ResumeLayout(false);
        }
    }
}
