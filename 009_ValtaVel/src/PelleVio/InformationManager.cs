using System.Diagnostics;

namespace PelleVio
{
    /// <summary>
    /// Writes notices that are no errors (such as settings taken over from an older version) to the
    /// trace listeners.
    /// </summary>
    public static class InformationManager
    {
        public static void Warn(string code)
        {
            Trace.TraceWarning(code);
        }
    }
}
