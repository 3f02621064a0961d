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
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFontsDirectory()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFontFile(string fontName) =>
            default;
    }
}
