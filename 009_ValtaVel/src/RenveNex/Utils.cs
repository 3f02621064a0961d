using System.Windows.Forms;

namespace RenveNex
{
    public static class Utils
    {
        /// <summary>
        /// True when the control is gone (null or disposed), so nothing may be drawn on it.
        /// </summary>
        public static bool IsDisposed<T>(T control) where T : Control
        {
            return control == null || control.IsDisposed;
        }
    }
}
