using System;
using System.IO;

namespace RenveNex
{
    public static class Program
    {
        /// <summary>
        /// The folder of the running program, without a trailing separator.
        /// </summary>
        public static string MyPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
