/*
 * Measures the space a string needs when drawn on a given control. A null control gives
 * SizeF.Empty, a null text or font falls back to the control's own, and the Graphics used is
 * disposed afterwards.
 */
using System.Windows.Forms;
using System.Drawing;
using PelleVio;

namespace RenveNex
{
    public static class ControlUtils
    {
        #region Utility routines
        public static SizeF MeasureText(Control control, string text = null, Font font = null)
        {
            if (control == null)
                return SizeF.Empty;
            if (text == null)
                text = control.Text;
            if (font == null)
                font = control.Font;
            using (Graphics graphics = control.CreateGraphics())
            {
                return graphics.MeasureString(text, font);
            }
        }
        #endregion
    }
}
