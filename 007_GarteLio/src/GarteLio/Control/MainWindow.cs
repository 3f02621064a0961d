using System.Diagnostics;

namespace GarteLio.Control
{
    /// <summary>
    /// The log and status line of the host window that slab saving reports to.
    /// </summary>
    public static class MainWindow
    {
        public static void logMessage(string message)
        {
            Trace.WriteLine(message);
        }

        public static void SetStatusMessage(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
