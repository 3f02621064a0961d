using System.Diagnostics;

namespace PelleVio
{
	public abstract partial class ResourceMonitor
	{
		/// <summary>
		/// Writes a line about a resource monitor to the trace listeners, with its level.
		/// </summary>
		protected static void LogEvent(string message, int level = 0)
		{
			Trace.WriteLine($"[{level}] {message}", nameof(ResourceMonitor));
		}
	}
}
