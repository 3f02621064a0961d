namespace TelneVex2
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter that compares a bound index value against the converter parameter.
    /// </summary>
    public class IndexEqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
