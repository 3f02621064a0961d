using System.Diagnostics;

namespace PelleVio
{
    /// <summary>
    /// Writes errors and warnings, each under a code naming where it happened, to the trace
    /// listeners.
    /// </summary>
    public static class ExceptionManager
    {
        /// <summary>
        /// Writes the error and returns false, the result of the operation that failed.
        /// </summary>
        public static bool WriteError(string code, ExceptionToClipboad error)
        {
            Trace.TraceError("{0}: {1}", code, error);
            return false;
        }

        public static void Warn(string code, ExceptionToClipboad warning)
        {
            Trace.TraceWarning("{0}: {1}", code, warning);
        }
    }
}
