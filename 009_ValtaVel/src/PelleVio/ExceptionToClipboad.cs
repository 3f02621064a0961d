using System;

namespace PelleVio
{
    /// <summary>
    /// An error with a readable message, wrapping the exception that caused it, as handed to
    /// ExceptionManager.
    /// </summary>
    public class ExceptionToClipboad : Exception
    {
        public ExceptionToClipboad(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
