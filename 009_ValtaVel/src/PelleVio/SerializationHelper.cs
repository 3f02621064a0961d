/*
 * Shares the en-US number format so that numbers read and write the same under any current
 * culture.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace PelleVio
{
    public static class SerializationHelper
    {
        public static readonly NumberFormatInfo StandardNumberFormat = CultureInfo.GetCultureInfo("en-US").NumberFormat;
    }
}
