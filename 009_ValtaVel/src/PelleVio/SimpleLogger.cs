using System;
using System.IO;
using System.Text;

namespace PelleVio
{
    /// <summary>
    /// Appends lines to a file and keeps this run's lines in memory, tracking the most severe level
    /// seen.
    /// </summary>
    public class SimpleLogger
    {
        private readonly string _logFilePath;
        private readonly StringBuilder _lastLogs;
        private static readonly object _dirLock = new object();

        public string CompleteLog => _lastLogs.ToString(); // The current run log


        private LogLevel _maxLogIssue;

        public SimpleLogger(string logFilePath = null)
        {
            if (string.IsNullOrWhiteSpace(logFilePath))
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                // Default path sits under the application base folder, which may need write
                // permission.
                _logFilePath = Path.Combine(baseDir, "FENDETOLogs", "simple_log.txt");
            }
            else
            {
                _logFilePath = logFilePath;
            }

            // Static lock, shared by all instances that create log folders or write log files.
            lock (_dirLock) // To handle concurrency directory creation
            {
                var dir = Path.GetDirectoryName(_logFilePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }

            _lastLogs = new StringBuilder();
        }

        public LogLevel MaxLogIssue { get => _maxLogIssue; set => _maxLogIssue = value; }

        /// <summary>
        /// Resets the log worker
        /// </summary>
        public void Reset()
        {
            lock (_lastLogs)
            {
                _lastLogs.Clear();
            }
            // Assigned outside the lock, so it is not ordered with concurrent Log calls.
            _maxLogIssue = LogLevel.None;
        }

        public void Log(string message, LogLevel level = LogLevel.Info)
        {
            var logMessage = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] [{level}] {message}";

            lock (_lastLogs)
            {
                _lastLogs.AppendLine(logMessage);
            }

            // Writing the file is under the shared static lock, so writers in this process do not
            // collide on the file; other I/O exceptions still reach the caller.
            lock (_dirLock)
            {
                File.AppendAllText(_logFilePath, logMessage + Environment.NewLine);
            }

            // Compares the numeric values of the enum, so higher values must mean more severe.
            if ((int)level > (int)_maxLogIssue)
            {
                _maxLogIssue = level;
            }
        }

        public void LogError(Exception ex, string message = "")
        {
            // The whole exception text, including the stack trace, goes into the message.
            Log($"{message} - Exception: {ex}", LogLevel.Error);
        }
    }
}
