using System;
using System.Data.SqlTypes;
using System.Windows.Media.Imaging;
using PelleVio;

namespace GarteLio
{
    /// <summary>
    /// Shared helpers of the GarteLio screens.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The date the database keeps in place of no date: the smallest SQL Server datetime.
        /// </summary>
        /// <summary>
        /// True where WPF (PresentationFramework) loads: on Windows, not under Mono.
        /// </summary>
        public static readonly bool WpfLoads = Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;

        public static DateTime GetNullDateTimeValue()
        {
            return SqlDateTime.MinValue.Value;
        }

        /// <summary>
        /// Decodes an image stored as bytes (a thumbnail column) into a frozen bitmap for WPF.
        /// </summary>
        public static BitmapSource ByteArrayToBmpSrc(byte[] data)
        {
            return data.ToImageSource();
        }
    }
}
