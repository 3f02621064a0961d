using System;
using System.Diagnostics;

namespace ObtaNor.Lib
{
    /// <summary>
    /// Trace log of the LiveScan screens: where a call came from and what happened.
    /// </summary>
    public static class LogMan
    {
        public static void Log(string source, string message)
        {
            Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [{source}] {message}");
        }
    }
}
