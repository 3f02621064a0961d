using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GarviZo
{
    /// <summary>
    /// Number text: Localized uses the current culture, every other style the invariant culture.
    /// </summary>
    public static class NWNumber
    {
        public static CultureInfo Culture(ParseStyle style)
        {
            return style == ParseStyle.Localized ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Turns a number written in the given style into one that parses in the current culture:
        /// currency signs, spaces and group separators go, and the decimal separator becomes the
        /// current culture's, e.g. "$1,234.50" (Standard) gives "1234,50" in a German culture.
        /// </summary>
        public static string TidyNumber(string s, ParseStyle style)
        {
            NumberFormatInfo from = Culture(style).NumberFormat;
            StringBuilder tidy = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (string.CompareOrdinal(s, i, from.NumberDecimalSeparator, 0, from.NumberDecimalSeparator.Length) == 0)
                {
                    tidy.Append(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    i += from.NumberDecimalSeparator.Length - 1;
                }
                else if (char.IsDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == 'E' || s[i] == 'e')
                {
                    tidy.Append(s[i]);
                }
            }
            return tidy.ToString();
        }

        /// <summary>
        /// The number in the style's culture; with no format, up to three decimals.
        /// </summary>
        public static string ZToString(this double d, string format, ParseStyle style)
        {
            return d.ToString(string.IsNullOrEmpty(format) ? "0.###" : format, Culture(style));
        }

        /// <summary>
        /// The nearest whole number, halves away from zero.
        /// </summary>
        public static int RoundToInt(this float f)
        {
            return (int)Math.Round(f, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The shortest text that reads back as the same double, with a decimal point.
        /// </summary>
        public static string ToInvariantString(this double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each byte as two upper-case hex digits after the prefix, joined by the separator, e.g.
        /// "\x0A\xFF".
        /// </summary>
        public static string ZToHexString(this byte[] bytes, string prefix, string separator)
        {
            return string.Join(separator, bytes.Select(b => prefix + b.ToString("X2")));
        }
    }
}
