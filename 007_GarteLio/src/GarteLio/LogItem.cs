namespace GarteLio
{
    /// <summary>
    /// One entry for the trace log: what kind it is and, for an exception, its message and stack.
    /// </summary>
    public class LogItem
    {
        public string Format { get; set; }

        public string ExceptionMessage { get; set; }

        public string StackTrace { get; set; }

        public void Write()
        {
            System.Diagnostics.Trace.WriteLine(Format + ": " + ExceptionMessage + System.Environment.NewLine + StackTrace);
        }
    }
}
