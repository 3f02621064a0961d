using System;

namespace PelleVio
{
    /// <summary>
    /// Whether WPF can run in this process: programs and modules skip their WPF parts where it cannot.
    /// </summary>
    public static class WpfSupport
    {
        /// <summary>
        /// True where WPF (PresentationFramework) loads.
        /// </summary>
        public static readonly bool WpfLoads = Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;
    }
}
