using System;

namespace Imaging
{
    /// <summary>
    /// Image processing could not produce its result.
    /// </summary>
    public class BitmapProcessorException : Exception
    {
        public BitmapProcessorException(string message) : base(message) { }
    }
}
