namespace TelneVex2
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter that compares a bound index value against the converter parameter.
    /// </summary>
    public class IndexEqualityConverter : IValueConverter
    {
        /// <summary>
        /// True when the index equals the parameter read as a whole number (XAML gives it as text,
        /// "2"); a missing index or parameter matches nothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return value != null && parameter != null && System.Convert.ToInt32(value, culture) == System.Convert.ToInt32(parameter, culture);
        }

        /// <summary>
        /// A comparison gives no index back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }

    }
}
