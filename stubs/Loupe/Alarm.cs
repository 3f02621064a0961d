// Stands in for the Loupe logging agent's Alarm, not served here: working, it writes the reported exception to the
// trace listeners instead of the Loupe server.
using System;
using System.Diagnostics;

namespace Loupe
{
    public static class Alarm
    {
        public static void Set(Exception exception)
        {
            Trace.TraceError(exception?.ToString());
        }
    }
}
