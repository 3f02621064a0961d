namespace PelleVio
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    
    public static class FontUtils
    {
        /// <summary>
        /// With no CharSet given, the marshaller uses ANSI and binds to the SHGetFolderPathA
        /// export. The int result is an HRESULT, not a length.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(
            IntPtr hwndOwner,
            int folder,
            IntPtr token,
            uint flags,
            [Out] StringBuilder path);
        
        /// <summary>
        /// The Windows fonts folder (CSIDL_FONTS), or null when the shell does not give it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFontsDirectory()
        {
            StringBuilder path = new StringBuilder(260);
            return SHGetFolderPath(IntPtr.Zero, 0x14, IntPtr.Zero, 0, path) == 0 ? path.ToString() : null;
        }
        
        /// <summary>
        /// The file of the installed font whose registered name begins with fontName, e.g. "Arial"
        /// gives the fonts folder's arial.ttf; null when none is registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFontFile(string fontName)
        {
            using (Microsoft.Win32.RegistryKey fonts = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts"))
            {
                if (fonts == null)
                    return null;
                foreach (string name in fonts.GetValueNames())
                {
                    if (name.StartsWith(fontName, StringComparison.OrdinalIgnoreCase))
                        return System.IO.Path.Combine(GetFontsDirectory() ?? string.Empty, (string)fonts.GetValue(name));
                }
            }
            return null;
        }
    }
}
