using System;
using System.Drawing;
using System.Text;

namespace ObveRex
{
    /// <summary>
    /// Text forms of drawing values for XML: a font as the hex of its invariant description.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Null for a null font.
        /// </summary>
        public static string FontToHexString(Font font)
        {
            if (font == null)
            {
                return null;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new FontConverter().ConvertToInvariantString(font));
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// The font of a FontToHexString text; null for a null or empty text.
        /// </summary>
        public static object HexStringToFont(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return null;
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return new FontConverter().ConvertFromInvariantString(Encoding.UTF8.GetString(bytes));
        }
    }
}
