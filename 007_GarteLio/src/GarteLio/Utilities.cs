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
