using System;
using System.Diagnostics;

namespace ServiceContracts
{
	public enum LogEntryType
	{
		Debug,
		Error
	}

	/// <summary>
	/// Writes log lines to the trace listeners, one line per entry.
	/// </summary>
	public static class Logger
	{
		public enum Level
		{
			FATAL
		}

		public static void Log(string message, string source, LogEntryType type, bool showUser, string detail)
		{
			Trace.WriteLine(string.Join(" ", type, source, message, detail));
		}

		public static void Log(Exception ex, string source, LogEntryType type, bool showUser, string detail)
		{
			Log(ex.ToString(), source, type, showUser, detail);
		}

		public static void LogVerboseEvent(string message)
		{
			Trace.WriteLine(message);
		}

		public static void Write(string[] parts)
		{
			Trace.WriteLine(string.Concat(parts));
		}

		public static void LogErr(Exception ex)
		{
			Log(ex, null, LogEntryType.Error, false, null);
		}
	}
}
