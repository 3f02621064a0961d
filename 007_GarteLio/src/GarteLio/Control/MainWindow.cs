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

        public static void osLogMessage(string message)
        {
            Trace.WriteLine(message);
        }

        public static void osLogMessage(string[] parts, string title)
        {
            Trace.WriteLine(string.Join(" ", parts), title);
        }

        /// <summary>
        /// A resource of the application (a placeholder image), or null where it has none.
        /// </summary>
        public static object FindResource(string key)
        {
            return System.Windows.Application.Current?.TryFindResource(key);
        }

        /// <summary>
        /// A setting the application holds for all its windows (its Properties).
        /// </summary>
        public static dynamic GetAppGlobalSetting(string name)
        {
            return System.Windows.Application.Current?.Properties[name];
        }
    }
}
