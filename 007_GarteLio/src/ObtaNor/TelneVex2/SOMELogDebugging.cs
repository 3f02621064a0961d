using System.Diagnostics;

namespace ObtaNor.TelneVex2
{
    /// <summary>
    /// Debug trace of the GLB viewer steps.
    /// </summary>
    public static class SOMELogDebugging
    {
        public static void log_debug_message(object sender, string step, string message)
        {
            Debug.WriteLine($"[{sender?.GetType().Name}] {step}: {message}");
        }
    }
}
