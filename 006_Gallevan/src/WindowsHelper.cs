using System;
using System.Drawing;

namespace Gallevan
{
    /// <summary>
    /// Window helpers shared by the program's forms.
    /// </summary>
    public static class WindowsHelper
    {
        /// <summary>
        /// The icon the program's windows show, set at start-up to suit the bitness of the process.
        /// </summary>
        public static Icon DefaultWindowIcon { get; set; }

        /// <summary>
        /// True where WPF (PresentationFramework) loads.
        /// </summary>
        public static readonly bool WpfLoads = PelleVio.WpfSupport.WpfLoads;
    }
}
