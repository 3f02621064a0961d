using System.Diagnostics;

namespace GarteLio
{
    /// <summary>
    /// Traces the steps of the image work for the developers.
    /// </summary>
    public static class DebugTool
    {
        public static void Log(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
