using System;

namespace PelleVio
{
    public static class StringExtensions
    {
        /// <summary>
        /// Whether the text holds the value, whatever the case of either.
        /// </summary>
        public static bool CaseInsensitiveContains(this string text, string value)
        {
            return text != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
