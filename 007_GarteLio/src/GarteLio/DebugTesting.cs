using System.Collections.Generic;
using System.Diagnostics;

namespace GarteLio
{
    /// <summary>
    /// Timings written to the debug output while debugging.
    /// </summary>
    public static class DebugTesting
    {
        public static class Recording
        {
            static readonly Dictionary<string, Stopwatch> watches = new Dictionary<string, Stopwatch>();

            public static void StartTime(string name)
            {
                watches[name] = Stopwatch.StartNew();
            }

            /// <summary>
            /// Writes the time since StartTime of the same name; nothing for a name not started.
            /// </summary>
            public static void StopAndPrint(string name)
            {
                if (!watches.TryGetValue(name, out Stopwatch watch))
                    return;
                watch.Stop();
                watches.Remove(name);
                Debug.WriteLine(name + ": " + watch.ElapsedMilliseconds + " ms");
            }
        }
    }
}
