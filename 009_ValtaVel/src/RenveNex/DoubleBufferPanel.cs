/*
 * A Panel that repaints fully on resize and paints through an off-screen buffer inside WM_PAINT,
 * to reduce flicker.
 */
using System.Windows.Forms;

namespace RenveNex
{
    public class DoubleBufferPanel : Panel
    {
        public DoubleBufferPanel()
        {
          this.SetStyle(ControlStyles.ResizeRedraw, true);
          this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
          this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
