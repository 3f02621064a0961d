using System;
using System.Drawing;
using System.Windows.Forms;


namespace ValtaVel
{
    /// <summary>
    /// Small window that shows a zoomed part of a bitmap around the cursor.
    /// </summary>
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
            // Reports zero whatever was set, so it must not be used as a divisor.
            get { return 0; }
            set { }
        }

        public double BitmapScaling
        {
            get { return 0; }
            set { }
        }

        public Bitmap Source
        {
            // Write-only; the bitmap cannot be read back through this property.
            set { }
        }

        public Point CursorLocation
        {
            set { }
        }

        public float CurrentBrushSize
        {
            set { }
        }


        public BitmapMagnifier(Bitmap magnifiedSource, Control owner)
        {
        }


        private void RenderControl(object sender, PaintEventArgs e)
        {
        }

        private void Clicked(object sender, EventArgs e)
        {
        }

        private void f_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void ToggleHide(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This hides the Form Location property, so moving the window through a base Form
        /// reference skips this code.
        /// </summary>
        public Point Location
        {
            get
            {
                return default(Point);
            }
            set
            {
            }
        }

        public void SetLocation(Point location)
        {
        }



        private void ControlMoved(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }
    }
}
