namespace PelleVio
{
    /// <summary>
    /// Severity of a SimpleLogger line; a higher value is more severe.
    /// </summary>
    public enum LogLevel
    {
        None,
        Info,
        Error
    }
}
