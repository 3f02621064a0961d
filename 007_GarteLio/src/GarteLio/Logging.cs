using System.Diagnostics;
using System.Reflection;

namespace GarteLio
{
    /// <summary>
    /// Writes errors to the trace listeners with the method they came from and their named values.
    /// </summary>
    public static class Logging
    {
        public static void Error(MethodBase method, GroupString values)
        {
            Trace.TraceError("{0}.{1}: {2}", method?.DeclaringType?.Name, method?.Name, values);
        }

        /// <summary>
        /// Logs as Error does; with a debugger attached it also stops there.
        /// </summary>
        public static void ErrorOrAbort(MethodBase method, GroupString values)
        {
            Error(method, values);
            if (Debugger.IsAttached)
                Debugger.Break();
        }
    }
}
