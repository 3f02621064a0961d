using System;
using System.Runtime.InteropServices;

namespace PelleVio
{
    public sealed partial class WaitForEdit
    {
        [DllImport("User32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr window, out int processId);

        /// <summary>
        /// EnumWindows callback: keeps the first top-level window of the editing program and stops
        /// the enumeration there.
        /// </summary>
        private bool storeWindowHandle(IntPtr window, int lParam)
        {
            if (_process == null)
            {
                return false;
            }
            GetWindowThreadProcessId(window, out int processId);
            if (processId != _process.Id)
            {
                return true;
            }
            _windowHandle = window;
            return false;
        }
    }
}
